/*
 * Holds the parameter selection used for editing, with optional custom display names per parameter
 * ID, and keeps it in one fixed file. The file class reads the stored selection when it is built,
 * or starts empty. EditSelection hands out converted objects, and each assignment stores the new
 * value and queues it for saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.FileIO
{
  [Serializable]
  public class SerializableEditSelection : SerializableSelection
  {
    public static implicit operator SerializableEditSelection(ParameterEditSelection edit) => new(edit);
    /// <summary>
    /// CustomNames is stored as a list of pairs; turning it back into a dictionary throws if the
    /// list holds the same ID twice.
    /// </summary>
    public static implicit operator ParameterEditSelection(SerializableEditSelection edit)
    {
      return new(edit.Selection.AsSelection())
      {
        Name = edit.Name,
        CustomNames = edit.CustomNames.ToDictionary(kv => kv.Item1, kv => kv.Item2)
      };
    }

    public List<(int, string)> CustomNames = new List<(int, string)>();
    public SerializableEditSelection(string name, Selection sel) : base(name, sel) { }
    public SerializableEditSelection(ParameterEditSelection edit) : this(edit.Name, edit.ParameterSelection)
    {
      CustomNames = edit.CustomNames.Select(kv => (kv.Key, kv.Value)).ToList();
    }


  }

  public class ParameterEditSelection : IHasName
  {
    public string Name { get; init; }
    public Selection ParameterSelection { get; private set; }
    public Dictionary<int, string> CustomNames { get; init; } = new Dictionary<int, string>();

    public ParameterEditSelection(Selection sel) => ParameterSelection = sel;
    /// <summary>
    /// Replaces the selection and returns the same object so calls can be chained; Name and
    /// CustomNames are left unchanged.
    /// </summary>
    public ParameterEditSelection Set(Selection sel)
    {
      ParameterSelection = sel;
      return this;
    }
  }

  public static class ParameterEditSelectionExtensions
  {
    /// <summary>
    /// Prefers a custom name for the parameter's ID and otherwise falls back to the parameter's own
    /// name.
    /// </summary>
    public static string GetName(this ParameterEditSelection self, Parameter parameter)
      => self.CustomNames.TryGetValue(parameter.ID, out var v) ? v : parameter.Name;
  }


  public class ParamterEditSelectionFile : BinaryFileBase
  {
    SerializableEditSelection content;
    VirtualProperty<ParameterEditSelection> selection;
    public override string Name => "DefaultEditSelection";
    public override AppExtension Extension => AppExtensions.UserSettings;
    public override Subfolder Folder => AppFolders.ParameterPresets;
    public override string Prefix => "PMEdit_";

    public ParameterEditSelection EditSelection
    {
      get => selection;
      set => selection.Value = value;
    }

    public ParamterEditSelectionFile()
    {
      // If no readable file of the right type exists, starts with an empty selection named after
      // this file.
      content = this.TryRead<SerializableEditSelection>(out var read) ? read : new(Name, new Selection(Array.Empty<int>()));

      // The getter converts content into a new ParameterEditSelection each time it runs. The
      // setter converts the value back, keeps it as content and queues it for saving.
      selection = new
      (
        () => content,
        value =>
        {
          content = value;
          SaveToDisk(content);
        }
      );
    }

    /// <summary>
    /// Empty means no parameter IDs are selected, whatever custom names are stored.
    /// </summary>
    public override bool IsEmpty() => !content.Selection.Any();
  }
}
