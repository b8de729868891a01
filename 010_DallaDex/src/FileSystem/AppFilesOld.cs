/*
 * Exposes process-wide single instances of the user settings file, the parameter edit selection
 * and the parameter preset collection, each created once during static initialization. WriteEnable
 * is the global switch that BinaryFileBase.SaveToDisk checks before it writes anything.
 */
using System.ComponentModel.Design;
using System.IO.Pipes;
using System.Text.Json;
using DallaDex.FileSystem;
using LanmeDex.Data;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using static System.Net.Mime.MediaTypeNames;
using System.Reflection.Metadata;

namespace DallaDex.FileSystem;

public static class AppFilesOld
{
	/// <summary>
	/// Starts false, so no BinaryFileBase content reaches disk until some caller sets this to true.
	/// </summary>
	public static bool WriteEnable { get; set; } = false;
	public static UserSettingsFile UserSettings { get; } = new UserSettingsFile("UserSettings");
	public static ParamterEditSelectionFile EditSelection { get; } = new ParamterEditSelectionFile();
	public static class Parameters
	{
		public static IObservableCollection<ParameterPreset> Presets { get; } = new ParameterPresetFileCollection();
	}

}
