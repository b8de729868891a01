/*
 * Defines an abstract store that saves and reads SerializableContent at a path. It has a binary
 * backend built on FileSerializerOLd and a JSON backend whose serializer includes fields. Both
 * backends create the missing target directory before saving. Extension helpers read every file in
 * a folder with a given extension and keep only those that read successfully.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.JSON;
using NorleRo.Linq;
using Serilog;

namespace DallaDex.FileSystem;


public abstract class FileStorage
{
	/// <summary>
	/// Creation errors are logged, not thrown, so a save into a folder that could not be created
	/// fails at the file write instead.
	/// </summary>
	protected void maybeCreateDirectory(FilePath path)
	{
		var directory = new FileInfo(path).Directory.FullName;
		if (!Directory.Exists(directory))
			try
			{
				Directory.CreateDirectory(directory);
			}
			catch (Exception ex)
			{
				Log.Error(ex, $"Could not create {path} Folder");
			}
	}

	public abstract void Save<TObject>(FilePath file, TObject content) where TObject : SerializableContent;

	public abstract bool TryRead<TObject>(FilePath filePath, out TObject content)
		where TObject : SerializableContent;
}

sealed class FileStorageBinary : FileStorage
{
	FileSerializerOLd binarySerializer = new FileSerializerOLd();

	public override void Save<TObject>(FilePath file, TObject content)
	{
		maybeCreateDirectory(file.Path);
		// Truncate overwrites an existing file, because CreateNew would fail when the file is
		// already there.
		FileMode mode = File.Exists(file.Path) ? FileMode.Truncate : FileMode.CreateNew;
		binarySerializer.Serialize(content, file, mode);
	}
	public override bool TryRead<TObject>(FilePath filePath, out TObject content)
	{
		content = default;
		if (!filePath.IsValid)
			return false;
		try
		{
			// Content of another type throws on the cast. That exception is logged and reported as
			// false, the same as a failed read.
			content = (TObject)binarySerializer.Deserialize(filePath).Value;
			return !(content is null);
		}
		catch(Exception ex)
		{
			Log.Error(ex, "Error serializing TObject");
			return false;
		}
		
	}
}

public static class FileStorageExtensions
{
	/// <summary>
	/// A missing folder gives an empty list. Files that fail to read are dropped without an error.
	/// </summary>
	public static List<TObject> ReadFiles<TObject>(this FileStorage self, IFileExtensionFilter fileType)
		where TObject : SerializableContent
	{
		var folderLocation = fileType.Folder.Location;
		var ext = fileType.Extension.Extension;
		List<TObject> objects = new();
		if (Directory.Exists(folderLocation))
		{
			// Exact, case sensitive extension match, so ".dranovexconfig" would not be read.
			string[] files = Directory.GetFiles(folderLocation).Where(file => Path.GetExtension(file).Equals(ext)).ToArray();
			foreach (string file in files)
			{
				if(self.TryRead(file, out TObject result))
				{
					objects.Add(result);
				}
			}
		}
		return objects;
	}
	public static IEnumerable<TType> ReadFilesOfType<TType>(this FileStorage self, IFileExtensionFilter filter)
		where TType : SerializableContent
	{
		return self.ReadFiles<TType>(filter).SelectType<TType>();
	}
	public static bool TryRead<TObject>(this FileStorage self, BinaryFileBase file, out TObject content)
	 where TObject : SerializableContent
	{
		return self.TryRead(file.Path, out content);
	}
}
public sealed class FileStorageJson : FileStorage
{
	static JSONSerializer jsonSerializer = new JSONSerializer(options=> { options.IncludeFields = true; });
	/// <summary>
	/// A missing file or a failed deserialize gives false. Errors from File.ReadAllText, such as
	/// denied access, are not caught here.
	/// </summary>
	public override bool TryRead<TObject>(FilePath filePath, out TObject content) 
		
	{
		content = default;
		if (!File.Exists(filePath))
			return false;
		string jsonString = File.ReadAllText(filePath);

		var result = jsonSerializer.Deserialize<TObject>(jsonString);
		if (result.Failed)
			return false;
		content = result.Value;
		return true;
	}

    public override void Save<TObject>(FilePath file, TObject content)
	{
		maybeCreateDirectory(file.Path);

		var jsonString = jsonSerializer.Serialize(content, typeof(TObject));

		File.WriteAllText(file.Path, jsonString);
	}

	/// <summary>
	/// Saves at the path that the file object computes from its folder, prefix, name and extension.
	/// </summary>
	public void Save<TObject>(BinaryFileBase file, TObject content)
		where TObject : SerializableContent
	{
		this.Save(file.Path, content);
	}

	/// <summary>
	/// Takes a string, so the string path passed in Save binds to this method rather than to the
	/// base FilePath overload. It behaves the same way.
	/// </summary>
	private void maybeCreateDirectory(string path)
	{
		var directory = new FileInfo(path).Directory.FullName;
		if (!Directory.Exists(directory))
			try
			{
				Directory.CreateDirectory(directory);
			}
			catch (Exception ex)
			{
				Log.Error(ex, $"Could not create {path} Folder");
			}
	}
}
