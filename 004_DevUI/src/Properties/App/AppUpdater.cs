/*
 * Offers application updates. EnableUpdates builds an Updater from the entry point's version and
 * update folder, sets the alternate updater path if one is given, and calls PerformUpdate only
 * when CanUpdate succeeds. PerformUpdate shows a Yes/No dialog with the current and available
 * versions and runs the update only on Yes. Turning off the static UpdaterEnabled switch makes
 * CanUpdate return the message "Update not enabled".
 */
using DallaDex.FileSystem;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Formatters;
using NorleRo.Generics;

namespace DevUI.Properties.App;

public static class AppUpdateExtensions
{
	public static AppEntryPoint EnableUpdates(this AppEntryPoint self, Folder UpdateFolder, FilePath Updater = null)
	{
		var manager = new Updater(self.Version, UpdateFolder);
		if (Updater != null)
		{
			manager.AltUpdaterPath = IOptional.Set(Updater);
		}

		var validation = manager.CanUpdate();

		if (validation.Success)
		{
			manager.PerformUpdate();
		}
		
		return self;
	}
}

public class Updater : AppUpdater.Client
{
	public static bool UpdaterEnabled { get; set; } = true;

	readonly FilePath folderPath;

	/// <summary>
	/// The constructor always overwrites this with the parsed version string.
	/// </summary>
	readonly VersionNumber Version = new VersionNumber(2147483647, 0, 0);

	public Updater(string version, FilePath FolderPath)
	{
		Version = VersionNumber.Parse(version);
		this.folderPath = FolderPath;
	}

	public Validation CanUpdate()
	{
		if (!UpdaterEnabled)
		{
			return "Update not enabled";
		}
		return RequestUpdater(Version, (Folder)folderPath);
	}

	public void PerformUpdate()
	{
		// Requests the updater again instead of reusing the CanUpdate result, so this method also
		// works when called on its own.
		var validation = RequestUpdater(Version, (Folder)folderPath);

		if (!validation.Success)
		{
			return;
		}

		var msg = MultiLineText.Create("An Update is available for the current application",
			"",
			$"\tCurrent Version:   {Version}",
			$"\tAvailable Version: {validation.Value.Version.CurrentVersion}",
			"",
			"Would you like to update the Application now?");

		if (MessageBox.Show(msg, "Update Available", MessageBoxButtons.YesNo) == DialogResult.Yes)
		{
			validation.Value.Execute();
		}
	}
}
