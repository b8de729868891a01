/*
 * Saves named lists of integer parameter selections as binary files in the config folder.
 * SerializableSelection copies a selection's IDs into a list and converts back implicitly.
 * ParameterSelectionFile reads its list when constructed, keeps an empty list if nothing could be
 * read, and returns the stored entries through Read. ParameterSelectionFileIO wraps one such file
 * as a collection of selections.
 */
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DallaDex.FileSystem;

[Serializable]
public class SerializableSelection : SerializableContent
{
    public SerializableSelection(string name, Selection sel) : base(name) => Selection = sel.Value.ToList();

    public List<int> Selection { get; } = [];

    public static implicit operator Selection(SerializableSelection sel) => sel.Selection.AsSelection();
}

public class ParameterSelectionFile : BinaryFileBase
{
    SerializableList<SerializableSelection> serializableSelections = new SerializableList<SerializableSelection>();
    public ParameterSelectionFile(string name)
    {
        Name = name;

        if (this.TryRead(out SerializableList<SerializableSelection> read))
            serializableSelections = read;
    }

    public override string Name { get; }

    public override AppExtension Extension => AppExtensions.UserSettings;

    public override Folder Folder => AppFolders.Config;

    public override string Prefix => "PMSel_";

    public override bool IsEmpty() => serializableSelections.Empty();

    public IEnumerable<SerializableSelection> Read() => serializableSelections.Content;
}

public class ParameterSelectionFileIO : CollectionFile<Selection>
{
    ParameterSelectionFile file;
    Changeable<Selection> content { get; } = new(new Selection());
    public ParameterSelectionFileIO(string name)
    {
        this.file = new ParameterSelectionFile(name);
        // The lambda labels a selection by its item count, such as #3 for three IDs.
        IEntry.GetFactory<Selection>(s => $"#{s.Count}");
    }

    /// <summary>
    /// Always returns false, so no entry can be removed through this class.
    /// </summary>
    public bool Remove(IEntry entry) => false;
    #region FILESAVE
    protected override string GetName(Selection type) => "Selection";
    #endregion
}
