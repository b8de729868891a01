/*
 * Provides an extension type that converts to and from string, a folder-plus-extension filter, and
 * base classes that build a file path from folder, prefix, name and extension. BinaryFileBase
 * reads through storage that tries JSON first and then binary. It writes JSON, but only while
 * AppFilesOld.WriteEnable is true.
 */
using System;
using System.IO;
using LanmeDex.Data;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Reflexion;

namespace DallaDex.FileSystem;

public class AppExtension
{
	/// <summary>
	/// A null AppExtension throws when it is converted to string.
	/// </summary>
	public static implicit operator string(AppExtension a) => a.Extension;
	public static implicit operator AppExtension(string s) => new AppExtension() { Extension = s };
	public string Extension { get; private set; }
	public override string ToString() => Extension;
}

public interface IFileExtensionFilter
{
	Folder Folder { get; }
	AppExtension Extension { get; }
	public static IFileExtensionFilter Create(Folder Folder, AppExtension Extension) => new implementation(Folder, Extension);
	private record class implementation(Folder Folder, AppExtension Extension) : IFileExtensionFilter
	{

	}
}


public abstract class BinaryFileBase : IFileExtensionFilter, IHasName
{
	static FileStorage storage = new FileStorageCurrent();
	public abstract string Name { get; }

	/// <summary>
	/// Spaces in Name become underscores. For example, folder location "C:\Files", no prefix, name
	/// "My Preset" and extension ".x" give "C:\Files\My_Preset.x". Unlike FileBase.Path, a
	/// backslash is inserted after the folder.
	/// </summary>
	public string Path => $"{Folder.Location}\\{Prefix}{Name.Replace(' ', '_')}{Extension}";
	public abstract AppExtension Extension { get; }
	public abstract Folder Folder { get; }
	public virtual string Prefix { get; } = ""; 

	protected void SaveToDisk<TSerializableContent>(TSerializableContent content)
		where TSerializableContent : SerializableContent
	{
		if(AppFilesOld.WriteEnable)
			storage.Save(Path, content);
	}
	/// <summary>
	/// Returns false and a default content when neither the JSON nor the binary read succeeds.
	/// </summary>
	protected bool TryRead<TSerializableContent>(out TSerializableContent content)
		where TSerializableContent : SerializableContent
	{
		content = default;
		if (!storage.TryRead<TSerializableContent>(this, out var result))
			return false;
		content = result;
		return true;
	}
	public abstract bool IsEmpty();

}


public abstract class FileBase : IHasName
{
	public abstract string Name { get; }

	/// <summary>
	/// No separator is inserted between the folder location and the prefix, unlike
	/// BinaryFileBase.Path.
	/// </summary>
	public virtual string Path => $"{Folder.Location}{Prefix}{Name.Replace(' ', '_')}{Extension}";
	public virtual string Prefix { get; } = "";
	public abstract AppExtension Extension { get; }
	public abstract Folder Folder { get; }

	
}
