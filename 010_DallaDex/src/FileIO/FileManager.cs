using NorleRo.Types;

namespace DallaDex.FileIO;

/// <summary>
/// File IO plugin manager
/// </summary>
public static class FileManager
{
	/// <summary>
	/// Get-only static entry point for device identifier storage.
	/// </summary>
	public static IFileManager<IDeviceIdentifier> RFScopes  { get; }

	/// <summary>
	/// Get-only static entry point for user settings.
	/// </summary>
	public static IUserSettingsManager            UserSettings { get; }

}
