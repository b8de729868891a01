/*
 * Holds the launch option for whether the log window is shown.
 */
using NorleRo.FileSystem;

namespace DallaDex.FileSystem;

public  class LaunchSettings
{
	public bool ShowLogWindow { get; set; }
}
