/*
 * Stores parameter presets as binary files. A preset is flattened into a name, a map from
 * parameter ID to raw value bytes, a user-list flag and an array of writeable IDs. Converting back
 * runs each entry through one shared ParameterSerializer and keeps only the parameters that test
 * true. ParameterPresetFile wraps one serialized preset to give it a path and save it. The
 * collection class loads all matching preset files and, on save, writes every preset in its
 * current value.
 */
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Types;

namespace DallaDex.FileSystem;
[Serializable]
public class SerializableParameterPreset : SerializableParameterList
{
    public SerializableParameterPreset() : base("", new ParameterList(false)) { }
    public SerializableParameterPreset(string name, ParameterList preset, NorleRo.Interfaces.Selection Writeable) : base(name, preset)
        => WriteableSelection = Writeable.ToArray();

    public static implicit operator ParameterPreset(SerializableParameterPreset serialized) => serialized.Deserialize();

    /// <summary>
    /// The writeable IDs are rebuilt into a Selection, and this object is passed as the list
    /// through the implicit ParameterList conversion.
    /// </summary>
    public ParameterPreset Deserialize() => new(Name, this, new NorleRo.Interfaces.Selection(WriteableSelection));


    public int[] WriteableSelection = [];
    public SerializableParameterPreset(ParameterPreset preset) : this(preset.Name, preset.Value, preset.WriteableParameters) { }
}

[Serializable]
public class SerializableParameterList : SerializableContent
{
    static ParameterSerializer deSerializer = new();
    public SerializableParameterList(string name, ParameterList preset) : base(name)
    {
        // Keys are parameter IDs and values are the raw bytes of each parameter's data.
        ParameterValues = preset.AsDictionary(p => p.ID, p => (byte[])p.Value.Data);
        IsUserList = preset.IsUserParameter;
    }
    public static implicit operator ParameterList(SerializableParameterList serialized)
    {

        var list = new ParameterList(serialized.IsUserList);
        var deserialized = from item in serialized.ParameterValues
                           select deSerializer.Deserialize(item.Key, item.Value);
        foreach (var parameter in deserialized)
        {
            // Only parameters that evaluate as true are added, so entries the serializer rejects
            // drop out and the list can come back shorter.
            if (parameter)
                list.Add(parameter);
        }
        return list;
    }

    public bool IsUserList;
    public Dictionary<int, byte[]> ParameterValues = [];
}
public class ParameterPresetFile : BinaryFileBase
{
    public ParameterPresetFile(ParameterPreset preset) => parameterList = new(preset);

    ParameterPresetFile() { }

    internal ParameterPresetFile(SerializableParameterPreset deserialized) => parameterList = deserialized;
    SerializableParameterPreset parameterList;
    public override string Name => parameterList.Name;

    public override AppExtension Extension => AppExtensions.UserSettings;

    public override Folder Folder => AppFolders.ParameterPresets;

    public override string Prefix => "Preset_";


    public void Save() => SaveToDisk(parameterList);

    public override bool IsEmpty() => false;

    /// <summary>
    /// Built with the private constructor, so this instance carries no preset content.
    /// </summary>
    public static BinaryFileBase Settings { get; } = new ParameterPresetFile();
}
public class ParameterPresetFileCollection : CollectionFile<ParameterPreset>
{
    static FileStorage storage = new FileStorageCurrent();

    public static IFileExtensionFilter PresetFiles { get; } = IFileExtensionFilter.Create(AppFolders.ParameterPresets, AppExtensions.UserSettings);

    protected override string GetName(ParameterPreset type) => type.Name;

    protected override IEnumerable<ParameterPreset> LoadFiles() => storage.ReadFilesOfType<SerializableParameterPreset>(PresetFiles).Select(f => f.Deserialize());

    protected override void SaveFiles(IEnumerable<ParameterPreset> saveFiles)
    {
        // This writes every preset in Value rather than the saveFiles argument. Each preset is
        // wrapped in a ParameterPresetFile only to get its path.
        foreach (var file in from v in Value
                             let p = v.Value
                             select new SerializableParameterPreset(p))
        {
            ParameterPresetFile saveFile = new(file);
            storage.Save(saveFile.Path, file);
        }
    }
}
