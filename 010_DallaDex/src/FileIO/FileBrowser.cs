using NorleRo.Types;

namespace DallaDex.FileIO;

/// <summary>
/// File browser
/// </summary>
public static class FileBrowser
{
	/// <summary>
	/// Get-only static entry point for browsing device identifiers.
	/// </summary>
	public static IFileBrowser<IDeviceIdentifier> RFScopes { get; }
}
