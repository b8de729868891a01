/*
 * Holds process-wide static switches and hooks for the backup and update flow: consent flags, a
 * skip flag, optional yes/no answers, and optional delegates that, when set, produce an update
 * stream or a backup or recovery task for a device. Every member is static, so any setting is
 * shared by all callers for the whole run. compiledWWWRoot is an empty partial class.
 */
using DevUI.Classes;
using FrontEnd.Razor.WinForms;
using Fronend.Modules;
using Fronend.Modules.Classes;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using HandheldUpdateApp.Modules;
using HandheldUpdateApp.Modules.Debugging;
using HandheldUpdateApp.UI;
using HandheldUpdateApp.UI.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using DallaDex.Configuration;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.DataAccess;
using DallaDex.Processing;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace HandheldUpdateApp;

internal partial class compiledWWWRoot
{
	public compiledWWWRoot()
	{
	}

}


internal static class DebuggerHandler
{
	public static bool ConsentBackups { get; set; } = false;
	public static bool ConsentRecovery { get; set; } = false;

	public static bool SkipUpdate { get; set; } = false;

	/// <summary>
	/// Optional values start empty, so a reader can tell an unanswered question from an explicit
	/// false.
	/// </summary>
	public static NorleRo.Generics.Optional<bool> HasBackups { get; set; } = new();
	public static NorleRo.Generics.Optional<bool> HasBrakingChanges { get; set; } = new();


	public delegate IDeviceStream Updater(TerminalDevice device);
	public static NorleRo.Generics.Optional<Updater> UpdateSimulation { get; set; } = new();
	 

	/// <summary>
	/// Returns the task paired with an Action; the recovery variant also takes the backup stream to
	/// restore from.
	/// </summary>
	public delegate (TerminalBackupTask, Action) BackupTask(TerminalDevice device);
	internal static NorleRo.Generics.Optional<BackupTask> BackupSimulation { get; set; } = new();

	public delegate (TerminalBackupTask, Action) RecoverTask(TerminalDevice device, HandheldUpdateApp.Domain.BackupStream stream);
	internal static NorleRo.Generics.Optional<RecoverTask> RecoverSimulation { get; set; } = new();


	public static bool IsSimulated => Debugger.IsSimulated;



	public static HandheldUpdateApp.Classes.TerminalUpdateState.DeviceBackup BackupState = new();

}
