/*
 * Writes a terminal's backup to disk. Create returns one delegate that stores each collar backup
 * as its own file, and a second delegate that then saves the terminal record listing those files.
 * Both share one timestamped folder, chosen when Create is called. Collars must be written before
 * saving so that the record holds their references.
 */
using HandheldUpdateApp.Classes;
using DallaDex.FileIO;
using DallaDex.DataAccess;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formating;
using NorleRo.Interfaces;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Concurrent;
using NorleRo.Extensions;
using System.ComponentModel.Design.Serialization;
using System.Text.Json.Serialization;
using System.Text.Json;
using FrontEnd.Razor.WinForms;

namespace HandheldUpdateApp.Classes;

internal sealed class BackupStorage : IBackupStorage
{
	public required NorleRo.FileSystem.Folder StorageRoot { get; set; }
	public DallaDex.DataAccess.StorageFormat StorageFormat { get; init; } = new StorageFormat.SHACryptoFormat();



	static string naming(string prefix, uint id,string extension) =>
		$"{prefix}_{id}_{DateTime.Now.ToDRANOVEXFileTime()}{extension}";
	/// <summary>
	/// For example, collarFile(7) gives "__7_&lt;time&gt;.CollarBackup", because naming adds its
	/// own underscore after the prefix; terminalFile(7) gives "___7_&lt;time&gt;.TerminalBackup".
	/// </summary>
	static string collarFile(uint id) => naming("_", id, ".CollarBackup");
	static string terminalFile(uint id) => naming("__", id, ".TerminalBackup");



	NorleRo.FileSystem.Folder BackupFolder(LanmeDex.DRANOVEXDevice device)
	{
		return StorageRoot.Subfolder($"TerminalBackup_{device.DeviceID}_{DateTime.Now.ToDRANOVEXFileTime()}", ensureCreated: false);
	}




	public IBackupStorage.Delegate Create(DRANOVEXDevice terminal, TerminalBackup backup)
	{
		var backupFolder = BackupFolder(terminal);
		// Cleared so that the saved record lists only the collars written through this call.
		backup.StoredCollars.Clear();

		var writing = new IBackupStorage.StorageDelegate(collarBackup =>
		{
			// The folder is created only when the first collar is written.
			if (!backupFolder.IsValid)
			{
				backupFolder.CreateFolder();
			}
			
			var collarFile = HandheldUpdateApp.Classes.BackupStorage.collarFile(collarBackup.CollarID);
			var filePath = backupFolder.CreatePath(collarFile);

			var result = StorageFormat.Store(filePath, collarBackup);
			if (result.Failed)
			{
				return result.Exception;
			}

			backup.StoredCollars.Add(new()
			{
				CollarID = collarBackup.CollarID,
				DeviceVersion = collarBackup.InfoPacket.CollarFlag,
				Reference = "/" + collarFile
			});
			return true;
		});

		var saving = new IBackupStorage.SaveDelegate(() =>
		{
			// If no collar was written, the folder does not exist, so saving reports success
			// without writing a file.
			if (!backupFolder.IsValid) return true;
			var terminalFile = HandheldUpdateApp.Classes.BackupStorage.terminalFile(terminal.DeviceID);
			var filePath = backupFolder.CreatePath(terminalFile);

			return StorageFormat.Store(filePath, backup);
		});


		return new(writing, saving);
	}


	public bool HasPreviousAttempt(DRANOVEXDevice termin, 
			out TerminalBackup? backup, out Selection? alreadySaved)
	{
		backup = null;
		alreadySaved = null;

		return false;
	}





}
