/*
 * Window options for a WebApp and fluent extensions to configure it. FormSize and AppVersion are
 * applied by WebformOptionsModule when the form starts. The extensions either replace or edit the
 * options, or add the app-streaming or software-update modules. Each one returns the same WebApp,
 * so calls can be chained before Run.
 */
using System.Runtime.CompilerServices;
using FrontEnd.Modules.Modules;
using NorleRo.Classes;

namespace FrontEnd.Razor.WinForms;


public class WebFormOptions
{
    public dimension? FormSize { get; set; }
    public ChangeLog? AppVersion { get; set; }
    public window Window { get; set; }
    
    public record dimension(int Width, int Height)
    {
        /// <summary>
        /// Lets a tuple stand in for a size, for example (1280, 720) becomes Width 1280, Height
        /// 720, ScalingFactor 100.
        /// </summary>
        public static implicit operator dimension((int, int) tuple) => new(tuple.Item1, tuple.Item2);

        /// <summary>
        /// The display scaling percentage the size was designed for. It is compared with the
        /// measured scaling before the size is applied.
        /// </summary>
        public int ScalingFactor { get; init; } = 100;
    }
    
    public record window()
    {
        public bool CanMaximize { get; init; } = true;
    }
}


public static class WebFormExtensions
{
    /// <summary>
    /// Runs the action and then returns the same app, so the extensions can be chained.
    /// </summary>
    private static WebApp Chain(WebApp self, Action factory)
    {
        factory();
        return self;
    }

    public static WebApp WithOptions(this WebApp self, WebFormOptions options)
    => Chain(self, () => self.Options = options);
    /// <summary>
    /// This overload edits the existing Options instance instead of replacing it.
    /// </summary>
    public static WebApp WithOptions(this WebApp self, Action<WebFormOptions> options)
        => Chain(self, () => options(self.Options));

    /// <summary>
    /// The compiler fills path with the calling source file's path when no argument is given.
    /// </summary>
    public static WebApp EnableAppStreaming(this WebApp self, [CallerFilePath] string path = "")
    {
        self.Add(new AppScaffoldModule(self, path));
        return self;
    }

    public static WebApp EnableSoftwareUpdates(this WebApp self, string package_name, ChangeLog versionInfo)
    {
        self.Add(new SoftwareUpdateModule
        {
            ApplicationName = versionInfo.Name,
            CurrentVersion = (VersionNumber)versionInfo,
            PackageName = package_name
        });
        return self;
    }
}
