/*
 * Writes everything as JSON. Reading tries JSON first and falls back to the binary format when the
 * JSON read returns false, so binary files still load and are written as JSON on their next save
 * to the same path.
 */
using DallaDex.FileSystem;
using DallaDex.FileSystem.KeyFiles;
using LanmeDex.Data;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DallaDex.FileSystem;


public sealed class FileStorageCurrent : FileStorage
{
	static FileStorageBinary binary = new FileStorageBinary();
	static FileStorageJson json = new FileStorageJson();

	public override void Save<TObject>(FilePath file, TObject content)
	{
		json.Save(file, content);
	}

	public override bool TryRead<TObject>(FilePath filePath, out TObject content)
	{
		if (json.TryRead<TObject>(filePath, out content))
			return true;
		return binary.TryRead(filePath, out content);
	}
}
