/*
 * Keeps named, ID-tagged collections of parameter presets and parameter selections in memory and
 * ties them to files on disk. CollectionFileIO holds the shared entry list and the ID generator.
 * The preset collection loads every stored preset when it is built, writes a preset file on each
 * Add and deletes it on Remove. The selection side reads a list of selections from one config file
 * and gives each a fresh ID. It checks names before adding, so names stay unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Serialization;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DallaDex.FileIO
{

  public abstract class CollectionFileIO<TType> : ICollectionFile<TType>
  {
    public int UnusedID => IDGen.Next;
    public IDGenerator IDGen { get; set; } = new FileIDGen();

    public abstract bool Remove(IEntry entry);
    public abstract IEntry<TType> Add(string name, TType value);
    public bool Contains(string name) => content.ContainsName(name);
    protected EntryChangeList<TType> content { get; } = new();
    public ICanChange<IReadOnlyList<IEntry<TType>>> Value => content;

  }

  public class ParameterPresetFileCollection : CollectionFileIO<ParameterPreset>
  {
    /// <summary>
    /// Maps entry ID to entry alongside content; Add searches it by name for an existing entry, and
    /// Remove drops the ID from it.
    /// </summary>
    Dictionary<int, IEntry<ParameterPreset>> files = new();
    FileStorage storage = new FileStorage();
    ParameterSerializer serializer = new ParameterSerializer();

    public ParameterPresetFileCollection()
    {
      // Only results that are SerializableParameterPreset are kept; each converts implicitly to a
      // ParameterPreset when wrapped in an Entry and gets a fresh ID.
      var read = storage.ReadFiles(ParameterPresetFile.Settings).SelectType<SerializableParameterPreset>();
      foreach (var file in read)
      {
        var entry = new Entry<ParameterPreset>(IDGen.Next, file.Name, file);
        content.Add(entry);
        files.AddOrUpdate(entry.ID, entry);
      }
    }

    public override IEntry<ParameterPreset> Add(string name, ParameterPreset value)
    {
      var f = new ParameterPresetFile(value);
      IEntry<ParameterPreset> entry = new Entry<ParameterPreset>(IDGen.Next, f.Name, value);

      // An existing name updates rather than adds: the matching entry receives the new value and
      // replaces the old one in content by ID. Either way the preset file is written and the ID
      // map is updated.
      if (Contains(name))
      {
        var read = files.Values.Where(f => f.Name == name).FirstOrDefault();
        if (read is not null)
        {
          entry = read.AddValue(value);
          content.ReplaceValue(p => p.ID == entry.ID, entry);
        }
      }
      else content.Add(entry);

      f.Save();
      files.AddOrUpdate(entry.ID, entry);
      return entry;
    }

    IEntry<ParameterList> _add(SerializableParameterList value)
    {
      var k = new ParameterList(false);
      foreach (var item in value.ParameterValues.KeyValues())
      {
        if (serializer.Deserialize(item.Key, item.Value).IsSuccess(out var param))
          k.Add(param);
      }
      return new Entry<ParameterList>(IDGen.Next, value.Name, value);
    }

    public override bool Remove(IEntry entry)
    {
      // An entry not in the collection is not removed; a removed preset's file is deleted, so it
      // does not come back on the next load.
      if (!content.TryGetID(entry, out var v)) return false;
      files.Remove(v.ID);
      System.IO.File.Delete(new ParameterPresetFile(v.Value).Path);
      return content.Remove(v);
    }

  }

  [Serializable]
  public class SerializableSelection : SerializableContent
  {
    public static implicit operator Selection(SerializableSelection sel) => sel.Selection.AsSelection();

    /// <summary>
    /// Holds the selected IDs as plain ints; the conversion to Selection rebuilds one from this
    /// list.
    /// </summary>
    public List<int> Selection { get; } = new List<int>();
    public SerializableSelection(string name, Selection sel) : base(name)
    {
      Selection = sel.Value.ToList();
    }
  }


  public class ParameterSelectionFile : BinaryFileBase
  {
    public override string Name { get; }
    public override AppExtension Extension => AppExtensions.UserSettings;
    public override Subfolder Folder => AppFolders.Config;
    public override string Prefix => $"PMSel_";

    public override bool IsEmpty() => serializableSelections.Empty();
    public IEnumerable<SerializableSelection> Read() => serializableSelections.Content;


    private SerializableList<SerializableSelection> serializableSelections = new SerializableList<SerializableSelection>();

    /// <summary>
    /// Name is set before TryRead because the file path is built from it; if nothing can be read,
    /// the list stays empty.
    /// </summary>
    public ParameterSelectionFile(string name)
    {
      Name = name;
      if (TryRead<SerializableList<SerializableSelection>>(out var read))
        serializableSelections = read;
    }
  }

    public class ParameterSelectionFileIO : ICollectionFile<Selection>, IObjectCreator
  {
    public int UnusedID => IDGen.Next;
    public IDGenerator IDGen { get; set; } = new FileIDGen();

    public ICanChange<IReadOnlyList<IEntry<Selection>>> Value => content;
    EntryChangeList<Selection> content { get; } = new EntryChangeList<Selection>();


    ParameterSelectionFile file;
    /// <summary>
    /// Loads the stored selections once; each becomes an entry with a new ID from IDGen.
    /// </summary>
    public ParameterSelectionFileIO(string name)
    {
      file = new(name);
      var read = file.Read().Select(_generate);
      content.UpdateSource(read);
    }

    public IEntry<Selection> Add(string name, Selection value)
    {
      // A duplicate name adds nothing and returns Entry<Selection>.Empty rather than the existing
      // entry.
      if (Contains(name)) return Entry<Selection>.Empty;

      var entry = _generate(name, value);
      content.Add(entry);
      return entry;
    }

    /// <summary>
    /// The SerializableSelection converts implicitly to Selection before it is stored in the entry.
    /// </summary>
    IEntry<Selection> _generate(SerializableSelection sel) => new DeviceConfigEntry(IDGen.Next, sel.Name).AddValue<Selection>(sel);
    IEntry<Selection> _generate(string name, Selection sel) => new DeviceConfigEntry(IDGen.Next, name).AddValue(sel);

    public bool Contains(string name) => content.ContainsName(name);


    /// <summary>
    /// Returns false when the entry's ID is not in the list; otherwise returns the result of
    /// removing the stored entry.
    /// </summary>
    public bool Remove(IEntry entry) => content.ContainsID(entry, out var e) ? content.Remove(e) : false;

  }
}
