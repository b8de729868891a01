/*
 * Loads the launch settings from a file; when that fails, it writes fresh default settings to the
 * same file and returns them, using one static serializer.
 */
using DallaDex.FileSystem;
using NorleRo.FileSystem;

namespace DevUI.App
{
    public static class AppSettings
    {
        static LaunchSettingsFile launchSettings = new();

        /// <summary>
        /// you need to call save!!
        /// </summary>
        public static LaunchSettings GetLaunchSettings()
        {
            FilePath file = "???";

            if (launchSettings.TryOpen(file, out var settings))
                return settings;

            LaunchSettings fs = new();
            launchSettings.Serialize(fs, file);
            return fs;
        }
    }
}
