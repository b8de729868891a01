/*
 * Holds the file extension under which user settings files are saved and looked up.
 */
using LanmeDex.Data;
using NorleRo.FileSystem;
using NorleRo.Interfaces;

namespace DallaDex.FileSystem
{
	public static class AppExtensions
    {
        public static AppExtension UserSettings => ".DRANOVEXConfig";
    }
}
