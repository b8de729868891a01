/*
 * Keeps a named collection of values as observable entries with generated IDs. Initial values come
 * from the overridable LoadFiles at construction. All values are written through the overridable
 * SaveFiles after each Add when HotSave is on, and on Dispose. The file also supplies file name
 * validation, Add helpers for named values, and an ID generator whose counter is shared by all its
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Reflexion;

namespace DallaDex.FileSystem;

public abstract class CollectionFile<TType> : ObservableList<IEntry<TType>>, IObservableCollection<TType>
{
	/// <summary>
	/// Static in a generic class means one generator per closed CollectionFile&lt;T&gt; type.
	/// FileIDGen keeps its counter in a static field, so those generators still draw from one
	/// shared sequence.
	/// </summary>
	static IDGenerator IDGen { get; set; } = new FileIDGen();
	protected abstract string GetName(TType type);
	public bool HotSave { get; set; } = true;

	/// <summary>
	/// LoadFiles is virtual and called from this base constructor, so an override runs before the
	/// derived constructor body has set anything.
	/// </summary>
	public CollectionFile()
	{
		var fileValues = LoadFiles().Select(e => createEntry(GetName(e), e));
		UpdateSource(fileValues);
	}
	public bool Contains(string name)
	{
		return base.Value.ContainsName(name);
	}
	/// <summary>
	/// A name that is already present keeps its entry ID and list position and only gets the new
	/// value. A new name is appended. Listeners are notified before the save.
	/// </summary>
	public virtual IEntry<TType> Add(string name, TType value)
	{
		IEntry<TType> entry;
		if (Contains(name) && base.Value.TryGetIndex(e=>e.Name == name, out int i))
		{
			entry = new Entry<TType>(_items[i].ID, name, value);
			_items.ReplaceIndex(i, entry);
		}
		else
        {
			entry = createEntry(name, value);
			_items.Add(entry);
		}

		NotifyChanged();

		if(HotSave)
			SaveFiles(IHasValueSelectorExtensions.SelectValues(_items));
		return entry;
	}
	/// <summary>
	/// Reuses an existing entry with this name through AddValue. Only an unknown name draws a fresh
	/// ID.
	/// </summary>
	protected IEntry<TType> createEntry(string name, TType value)
	{
		if (this.TryGetName(name, out var entry))
			return entry.AddValue(value);
		return new Entry<TType>(IDGen.Next, name, value);
	}
	protected virtual IEnumerable<TType> LoadFiles() => Enumerable.Empty<TType>();
	protected virtual void SaveFiles(IEnumerable<TType> saveFiles)
	{

	}
	/// <summary>
	/// Saves every value unconditionally, even when HotSave is off.
	/// </summary>
	public void Dispose()
	{
		SaveFiles(IHasValueSelectorExtensions.SelectValues(_items));
	}
}
[AttributeUsage(AttributeTargets.Class,AllowMultiple =true)]
public abstract class FileNameAttribute : Attribute
{

}

[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
public class FileExtAttribute : FileNameAttribute
{
	internal FileExtAttribute(string FileExtension)
	{
		Extension = FileExtension;
	}
	/// <summary>
	/// Takes the extension from a FileExtAttribute found on the given value. When none is found,
	/// Extension keeps its ".dat" default.
	/// </summary>
	public FileExtAttribute(FileExtension ext)
	{
		if (ext.TryGetAttribute(out FileExtAttribute fileExt))
		{
			Extension = fileExt.Extension;
		}
	}
	public string Extension { get; } = ".dat";
}
public static class CollectionFileExtensions
{
	const int AllowedFileNameLength = 40;
	/// <summary>
	/// The order of checks matters. A name already in the collection is valid with IsOverride set,
	/// even past the length limit. For example, a new 41-character name fails, but the same name
	/// passes if it already exists.
	/// </summary>
	public static FileNameValidation ValidateFileName<TType>(this IObservableCollection<TType> self, string FileName)
	{
		if (FileName == null || FileName == "")
			return new FileNameValidation("A Filename must be specified");
		if (self.Contains(FileName))
			return new FileNameValidation(true) { IsOverride = true };
		if (FileName.Length > AllowedFileNameLength)
			return new FileNameValidation($"Filename is restricted to {AllowedFileNameLength} characters");
		return new FileNameValidation(true);
	}
	public static void Add<THolder, TType>(this IObservableCollection<TType> self, THolder holder) where THolder : IHasName, IHasValue<TType>
	{
		self.Add(holder.Name, holder.Value);
	}
	public static void Add<TType>(this IObservableCollection<TType> self, TType value) where TType : IHasName
	{
		self.Add(value.Name, value);
	}
}
public class FileNameValidation : Validation
{
	public FileNameValidation(bool isValid) : base(isValid)
	{
	}
	public FileNameValidation(string errorMessage) : base(errorMessage)
	{
	}
	public bool IsOverride { get; init; }
}
public class FileIDGen : IDGenerator
{
	/// <summary>
	/// Backing counter shared by every FileIDGen. The id property reads and writes it, and each new
	/// generator is constructed from its current value.
	/// </summary>
	static int _golablfileIDs = 262_144_000;
	protected override int id
	{
		get {return _golablfileIDs; }
		set {_golablfileIDs = value; }
	}

	public FileIDGen() : base(_golablfileIDs) { }

}
