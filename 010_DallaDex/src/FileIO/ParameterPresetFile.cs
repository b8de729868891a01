/*
 * Converts parameter lists and presets to and from a serializable form keyed by parameter ID, and
 * stores one preset per file. A preset is kept as its name, each parameter's raw bytes and the IDs
 * of its writable parameters. Reading it back deserializes each parameter again and skips any that
 * fail. ParameterPresetFile places the file in the presets folder with a fixed prefix and saves
 * through the base class's throttled save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using LanmeDex.Serialization;

namespace DallaDex.FileIO
{
  [Serializable]
  public class SerializableParameterPreset : SerializableParameterList
  {
    /// <summary>
    /// Rebuilds the parameter list through the ParameterList conversion below, then wraps the
    /// stored writable IDs in a new Selection.
    /// </summary>
    public static implicit operator ParameterPreset(SerializableParameterPreset serialized)
    {
      return new ParameterPreset(serialized.Name, serialized, new(serialized.WriteableSelection));
    }
    public int[] WriteableSelection = new int[0];

    public SerializableParameterPreset(ParameterPreset preset) : this(preset.Name, preset.Value, preset.WriteableParameters) { }
    public SerializableParameterPreset(string name, ParameterList preset) : this(name, preset, new(Array.Empty<int>())) { }

    public SerializableParameterPreset(string name, ParameterList preset, Selection Writeable) : base(name, preset)
    { WriteableSelection = Writeable.ToArray(); }


  }

  [Serializable]
  public class SerializableParameterList : SerializableContent
  {
    public static implicit operator ParameterList(SerializableParameterList serialized)
    {
      var list = new ParameterList(serialized.IsUserList);
      // Parameters whose bytes do not deserialize are dropped, so the rebuilt list can be shorter
      // than the stored dictionary.
      foreach (var result in serialized.ParameterValues.Select(item => deSerializer.Deserialize(item.Key, item.Value)))
      {
        if (result.HasValue)
        {
          Parameter<ParameterValue> parameter = result;
          list.Add(parameter);
        }
      }
      return list;
    }

    public bool IsUserList = false;
    public Dictionary<int, byte[]> ParameterValues = new Dictionary<int, byte[]>();

    public SerializableParameterList(string name, ParameterList preset) : base(name)
    {
      // A parameter with ID 7 is stored under key 7 together with the raw bytes of its value.
      ParameterValues = preset.AsDictionary(p => p.ID, p => (byte[])p.Value.Data);
      IsUserList = preset.IsUserParameter;
    }

    private static ParameterSerializer deSerializer = new ParameterSerializer();
  }

  public class ParameterPresetFile : BinaryFileBase
  {
    SerializableParameterPreset parameterList;
    public override string Name => parameterList.Name;

    public override AppExtension Extension => AppExtensions.UserSettings;
    public override Subfolder Folder => AppFolders.ParameterPresets;
    public override string Prefix => "Preset_";

    /// <summary>
    /// Built without a preset; the preset collection passes it to FileStorage.ReadFiles when
    /// loading.
    /// </summary>
    public static BinaryFileBase Settings { get; } = new ParameterPresetFile();

    public override bool IsEmpty() => false;

    public ParameterPresetFile(ParameterPreset preset)
    {
      parameterList = new SerializableParameterPreset(preset);
    }
    private ParameterPresetFile() { }
    internal ParameterPresetFile(SerializableParameterPreset deserialized) => parameterList = deserialized;


    public void Save() => SaveToDisk(parameterList);

  }
}
