using System.Collections.Generic;
using System.IO;
using NorleRo.Classes;

namespace DallaDex.FileIO
{
	/// <summary>
	/// Reads and writes the binary files of this namespace at their BinaryFileBase path through
	/// FileSerializer.
	/// </summary>
	public class FileStorage
	{
		readonly FileSerializer serializer = new FileSerializer();

		/// <summary>
		/// Creates the folder when missing; an existing file is overwritten.
		/// </summary>
		public Failable Save(BinaryFileBase file, SerializableContent content)
		{
			var path = file.Path;
			var folder = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
				Directory.CreateDirectory(folder);
			var mode = File.Exists(path) ? FileMode.Truncate : FileMode.CreateNew;
			var result = serializer.Serialize(content, path, mode);
			if (result.Failed)
				Serilog.Log.Error(result.Exception, "Error saving " + path);
			return result;
		}

		/// <summary>
		/// False when the file is missing or does not deserialize.
		/// </summary>
		public bool TryRead(BinaryFileBase file, out SerializableContent content)
			=> tryRead(file.Path, out content);

		/// <summary>
		/// Every readable file in the folder of settings that carries its extension.
		/// </summary>
		public IEnumerable<SerializableContent> ReadFiles(BinaryFileBase settings)
		{
			var folder = settings.Folder.Path;
			if (!Directory.Exists(folder))
				yield break;
			foreach (var path in Directory.GetFiles(folder, "*" + settings.Extension.Extension))
				if (tryRead(path, out var content))
					yield return content;
		}

		bool tryRead(string path, out SerializableContent content)
		{
			content = default;
			if (!File.Exists(path))
				return false;
			var read = serializer.Deserialize(path);
			if (read.Failed)
				return false;
			content = read.Value;
			return true;
		}
	}
}
