/*
 * Persists one edit selection, with its custom names, as a binary user-settings file in the
 * parameter preset folder. The serializable form stores custom names as a list of pairs, and
 * implicit conversions turn them back into a dictionary. The file reads its content on
 * construction, falling back to an empty selection named after the file. Each assignment to
 * EditSelection replaces the content and saves it to disk at once.
 */
using System.Linq;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace DallaDex.FileSystem;
[Serializable]
public class SerializableEditSelection : SerializableSelection
{
    public SerializableEditSelection(string name, Selection sel) : base(name, sel) { }
    public SerializableEditSelection(ParameterEditSelection edit) : this(edit.Name, edit.ParameterSelection)
    {
        CustomNames = [.. edit.CustomNames.Select(kv => (kv.Key, kv.Value))];
    }

    public List<(int, string)> CustomNames = [];


    public static implicit operator SerializableEditSelection(ParameterEditSelection edit) => new(edit);

    /// <summary>
    /// ToDictionary throws if the stored list repeats an ID.
    /// </summary>
    public static implicit operator ParameterEditSelection(SerializableEditSelection edit) => new(edit.Selection.AsSelection()) { Name = edit.Name, CustomNames = edit.CustomNames.ToDictionary(kv => kv.Item1, kv => kv.Item2) };
}
public class ParamterEditSelectionFile : BinaryFileBase
{
    SerializableEditSelection content;

    Property<ParameterEditSelection> selection;
    public ParamterEditSelectionFile()
    {
        // When nothing can be read, the empty selection takes the file's own Name,
        // "DefaultEditSelection".
        content = this.TryRead(out SerializableEditSelection r) ? r : new SerializableEditSelection(Name, new Selection([]));
        selection = new(() => content,
            value =>
            {
                content = value;
                SaveToDisk(content);
            });
    }
    public override string Name => "DefaultEditSelection";

    public override AppExtension Extension => AppExtensions.UserSettings;

    public override Folder Folder => AppFolders.ParameterPresets;

    public override string Prefix => "PMEdit_";

    public ParameterEditSelection EditSelection
    {
        get => selection; set => selection.Value = value; }

    public override bool IsEmpty() => !content.Selection.Any();
}
