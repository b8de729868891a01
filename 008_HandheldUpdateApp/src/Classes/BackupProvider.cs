/*
 * Finds a stored backup for a handheld device in the repository index and opens it for restoring.
 * The repository supplies the file path and StorageFormat decodes it. A per-backup set of skipped
 * collars is kept for the provider's lifetime, so repeated requests for the same backup see the
 * same selection.
 */
using FrontEnd.Razor.WinForms;
using HandheldUpdateApp.Modules.Debugging;
using Microsoft.Extensions.DependencyInjection;
using System.Numerics;
using Fronend.Modules.Classes;
using HandheldUpdateApp.Domain;
using HandheldUpdateApp.Classes;
using System.Xml.Schema;
using NorleRo.Classes;
using NorleRo.Formating;
using DallaDex.FileIO;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Interfaces;
using HandheldUpdateApp.UI;
using DallaDex.DataAccess;
using NorleRo.Extensions;
using DallaDex.Configuration;
using NorleRo.Linq;
using NorleRo.FileSystem;
using Fronend.Modules;
using System.CodeDom.Compiler;


namespace HandheldUpdateApp.Classes;
internal sealed class BackupProvider : IBackupProvider
{

	public DallaDex.DataAccess.StorageFormat StorageFormat { get; init; } = new StorageFormat.SHACryptoFormat();


	/// <summary>
	/// Keyed by Backup.ID. An entry is made on the first request and reused afterwards, so choices
	/// made during one session carry over to later GetBackup calls.
	/// </summary>
	Dictionary<int, NorleRo.Interfaces.Selection> sessionRecoverState = [];


	public required BackupRepository.IResult repository;

	public NorleRo.Classes.Failable<IBackupProvider.Files> GetBackup(LanmeDex.DRANOVEXDevice device)
	{
		if (!repository.Stored
			.TryGet(i => i.TerminalID == device.DeviceID, out var backupFile))
		{
			return new Exception($"Could not find backupfile for {device}");
		}


		if (!sessionRecoverState.TryGetValue(backupFile.ID, out var skippedCollars))
		{
			sessionRecoverState.AddOrUpdate(backupFile.ID, new([]));
			skippedCollars = sessionRecoverState[backupFile.ID];
		}


		var reader = StorageFormat;
		var terminalBackup = reader.Read<DallaDex.FileIO.TerminalBackup>(backupFile.Path);
		if (terminalBackup.Failed)
		{
			return terminalBackup.Exception;
		}


		// Collar files are looked up in the folder that holds the terminal file, and they are read
		// with the same format.
		var folder = backupFile.Path.GetParentDirectory();
		return new IBackupProvider.Files(terminalBackup, skippedCollars)
		{
			StoredCollars = IBackupProvider.CreateStoredCollarFetcher(terminalBackup, folder, skippedCollars, reader),
		};
	}

	

}
