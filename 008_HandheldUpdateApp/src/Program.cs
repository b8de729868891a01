/*
 * Entry point of the handheld terminal updater. It registers the terminal device builder and
 * assembles the app from logging, configuration, domain, debug, state and UI modules. It then
 * enables software updates under the package name with the change log and runs the TerminalUpdater
 * window. The backup repository uses crypto and a fixed folder on drive E, and the debug modules
 * are switched off.
 */
using FrontEnd.Razor.WinForms;
using Fronend.Modules;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.ErrorLogDB;
using HandheldUpdateApp.Modules;
using HandheldUpdateApp.Modules.Debugging;
using HandheldUpdateApp.UI;
using DallaDex.Configuration.DeviceBuilders;
using NorleRo.Classes;
using NorleRo.FileSystem;

namespace HandheldUpdateApp;


public class ControlOptions
{
	/// <summary>
	/// OnText and OffText are redeclared as init properties so that with-expressions and object
	/// initializers can change them.
	/// </summary>
	public record Toggle(string OnText, string OffText)
	{
		public string OnText { get; init; } = OnText;
		public string OffText { get; init; } = OffText;
		public string Discription { get; init; }

		public DebuggerProperty Setter { get; init; }
		public NorleRo.Generics.Optional<bool> IsEnabled { get; init; }
	}

}




internal static class Program
{
	/// <summary>
	/// Each version entry is followed by two plain text entries, and every entry carries an empty
	/// item list.
	/// </summary>
	static ChangeLog changeLog = new ChangeLog("Handheld Terminal Updater")
	{
		{ "V1.1.0",			[] },

		{ "09.07.25",		[] },
		{ "Actual Release version-- ",[] },

		{ "V1.0.2",			[] },
		{ "04.07.25",		[] },
		{ "Customer pre-release without backups", []	},

		{ "V0.0.1",			[] },
		{ "22.04.24",		[] },
		{ "Initial Test Release",	[]	},
	};

	/// <summary>
	/// WinForms needs the single-threaded apartment on the UI thread for COM-based features such as
	/// the clipboard and dialogs.
	/// </summary>
	[STAThread]
	static void Main(string[] args)
	{



		Fronend.Modules.DeviceServices devices = new()
		{
			SolutionBuilder = new()
			{
				new TerminalDevice.Builder()
			},
		};


		var update = new UpdateApp()
		{
			devices,

			// Starts the program's log, where the errors of the modules and the web view go.
			new LoggingModule(),

			new ConfigurationModules(),

			new AppDomainModules()
			{
				new HandheldUpdateApp.Domain.DeviceManager(),
				new FirmwareUpdateModule(),
				new HandheldUpdateApp.Domain.BinFilesModule(),

				new HandheldUpdateApp.Modules.Domain.BackupRepositoryModule()
				{
					UseCrypto = true,
					BackupFolder = @"E:\terminal_backups"
				},

				new HandheldUpdateApp.Domain.FirmwarePackageProvider()
				{
					PackageName = "terminal_update_app"
				},

				new HandheldUpdateApp.Domain.TerminalBackupModule()
			},


			new AppDebugModules()
			{
				IsEnabled = false,
				LaunchDevWindow = true,
				LaunchSimulationWindow = true,
				SimulateDevice = false,
			},


			new HandheldUpdateApp.Domain.BackupStateModule(),
			new HandheldUpdateApp.Domain.UpdateStateModule(),

			new HandheldUpdateApp.UI.AppStateHandle(),
			new UI.AboutPageUI.Module(changeLog)
		};

		update.EnableSoftwareUpdates("terminal_update_app", changeLog)
			.WithOptions(option =>
			{
				option.FormSize = new(1400, 1000) { ScalingFactor = 150 };
				option.AppVersion = changeLog;
			})
			.Run<TerminalUpdater>(null);
	}


}
