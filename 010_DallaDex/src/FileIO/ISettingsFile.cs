/*
 * Describes a settings file that supports cleanup and exposes its folder and the live settings
 * object; CA1416 platform-compatibility warnings are suppressed for the rest of the file.
 */
using System.Reactive.Linq;
using IxdaVel.Types;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Reactive;
using NorleRo.Tracing;
using NorleRo.Types;

#pragma warning disable CA1416

namespace DallaDex.FileIO
{
    public interface ISettingsFile : ICleanUp
    {
        Folder Directory { get; }

        /// <summary>
        /// Alle Live-Einstellungen. 
        /// </summary>
        SettingsFileOld Settings { get; }
    }

}
