/*
 * Reads index JSON into an IndexFile subtype. The text is first parsed as a plain IndexFile, then
 * a new instance of the requested type receives its current version, files and releases. Public
 * members of that type whose type is IndexFile.File are filled by reflection with the file whose
 * key matches the member name. The same lookup descends into nested objects whose only constructor
 * is parameterless.
 */
using System.Reflection;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Logging;
using NorleRo.Reflexion;

namespace DallaDex.DevOps.Network;

public partial class IndexFile
{

    static System.Lazy<IndexFileSerializer> jsonSerializer = new();

    public static Failable<TIndex> Read<TIndex>(string content) where TIndex : IndexFile, new()
        => jsonSerializer.Value.FromJSON<TIndex>(content);

    /// <summary>
    /// Writes the index as JSON by its runtime type, the form Read parses back.
    /// </summary>
    public string Serialize() => JsonFile.Serializer.Serialize(this, GetType());

    public IndexFile.Release CurrentVersion = default!;

    public virtual string index { get; set; } = "undefined";
    public List<File> Files = new List<File>();
    public List<Release> Releases = new List<Release>();
}

public sealed class IndexFileSerializer
{
    public TIndexFile FromJSON<TIndexFile>(string json) where TIndexFile : IndexFile, new()
    {
        if (JsonFile.TryDeserialize<IndexFile>(json, out var baseIndexFile))
            return Deserialize<TIndexFile>(baseIndexFile);
        // Unparseable JSON yields an empty index rather than a failure.
        return new TIndexFile();
    }
    public TIndexFile Deserialize<TIndexFile>(IndexFile baseIndexFile) where TIndexFile : IndexFile, new()
    {
        // The index property is not copied, so the new instance keeps its own default value.
        var result = new TIndexFile
        {
            CurrentVersion = baseIndexFile.CurrentVersion,
            Files = baseIndexFile.Files,
            Releases = baseIndexFile.Releases
        };
        // A copy of the list is searched, while the Files list itself is shared with the base
        // index.
        var files = result.Files.ToList();
        setProperties(files, result);
        return result;
    }
    private void setProperties(List<IndexFile.File> files, object instance)
    {
        var props = instance.GetType().GetFieldProps(BindingFlagsSlim.Public);
        foreach (var prop in props) {
            var varName = prop.Name;
            var varType = prop.Type;
            // Exact type match, so a member typed as Release, which derives from File, is not
            // looked up here. E.g. a field named installer of type IndexFile.File receives the
            // first file whose key is "installer"; without a match it keeps its value.
            if (varType == typeof(IndexFile.File)) {
                var file = files.Where(f => f.key == varName).FirstOrDefault();
                if (file != null)
                    prop.SetValue(instance, file);
            }
            else if (IsSupportedNestedType(varType)) {
                // An existing value is reused and only a null member gets a new instance; either
                // way the object is then searched for File members in turn.
                var nested = instance.GetType().GetField(varName)?.GetValue(instance)
                    ?? instance.GetType().GetProperty(varName)?.GetValue(instance)
                    ?? Activator.CreateInstance(varType)!;
                prop.SetValue(instance, nested);
                setProperties(files, nested);
            }
        }
    }
    private static bool IsSupportedNestedType(Type type)
        => type.GetConstructors().Count() == 1 && type.GetConstructor(Type.EmptyTypes) != null;
}
