/*
 * Indexes backup files under a root folder into Backup entries, each holding a terminal id, path,
 * timestamp and stored collar ids, and exposes them through IResult.Stored. Parse rebuilds the
 * index, and Clean deletes folders that hold no files.
 */
using NorleRo.Linq;
using HandheldUpdateApp.Classes;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formating;
using NorleRo.Interfaces;
using DallaDex.FileIO;
using System.Drawing.Text;
using System.Linq;
using System.ComponentModel.Design.Serialization;
using static System.Runtime.InteropServices.JavaScript.JSType;
using Microsoft.Extensions.DependencyInjection;
using NorleRo.Types;
using System.Linq.Expressions;

namespace HandheldUpdateApp.Classes;

internal sealed class BackupRepository : BackupRepository.IResult
{

	public interface IResult
	{
		IEnumerable<Backup> Stored { get; }
	}


	public IEnumerable<Backup> Stored => backups;


	public class Backup : WeakEntry, IHasTimestamp
	{
		public required uint TerminalID;
		public required FilePath Path;
		public DateTime TimeStamp { get; set; } = DateTime.Now;
		public List<uint> StoredCollars = [];
	}


	List<Backup> backups = [];

	public void Parse(NorleRo.FileSystem.Folder root)
	{
		List<Backup> backups = [];

		foreach (var file in root.IterateFilesRecursivlyWithExtension(".TerminalBackup"))
		{
			// Files already indexed by name keep their entry and are not read again.
			bool contains = this.backups.TryGetName(file.FileName(false), out var exists);
			if (contains)
			{
				backups.Add(exists);
				continue;
			}

			// Files that cannot be read as a TerminalBackup are left out without raising an error.
			if (NorleRo.FileSystem.JsonFile.TryRead<TerminalBackup>(file, out var backup))
			{
				backups.Add(new Backup
				{
					Name = file.FileName(false),
					Path = file,
					TerminalID = backup.Device.DeviceID,
					TimeStamp = backup.TimeStamp,
					StoredCollars = backup.StoredCollars.Select(s => s.CollarID).ToList()
				});
			}
		}

		// The new list replaces the old one only at the end, so files that are gone from disk drop
		// out of the index.
		this.backups = backups;
	}

	public void Clean(NorleRo.FileSystem.Folder root)
	{
		foreach (var folder in root.Subfolders)
		{
			// Only direct subfolders are checked, and a folder counts as empty when it contains no
			// files.
			if (!folder.Files.Any())
			{
				Directory.Delete(folder);
			}
		}
	}
}
