/*
 * Holds both sides of an app self-update. Client reads a version catalogue file from an update
 * folder and checks that the updater tool exists and can be opened. It then finds this app's entry
 * and, if that entry is newer, hands back an update whose Execute launches the tool and ends this
 * process. Server parses the tool's command-line arguments into an UpdateRequest and passes it to
 * an overridable step. AppVersionFile reads and writes the catalogue as "Key : Value" lines and
 * skips lines that start with "//".
 */
using System.Diagnostics;
using System.Reflection;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Parsers;

namespace DallaDex.FileSystem;

public class AppUpdater
{
    /// <summary>
    /// The entry assembly's name picks this app's catalogue entry and is also passed to the updater
    /// tool.
    /// </summary>
    public static string APPLICIATION_NAME => Assembly.GetEntryAssembly()!.GetName().Name!;
    public static string CURRENT_RUNTIME_PATH => Environment.ProcessPath!;

    public class Client : AppUpdater
    {
        public IOptional<FilePath> AltUpdaterPath { get; set; } = IOptional.Empty<FilePath>();

        /// <summary>
        /// Each string return becomes the failure reason of the Validation. Only a found, newer and
        /// readable catalogue entry yields an update.
        /// </summary>
        public Validation<update> RequestUpdater(VersionNumber MyCurrentVersion, Folder UpdateFolder)
        {
            if (new AppVersionFile().TryOpen(UpdateFolder.CreatePath(AppVersionFile.FileName), out var Updatefile) == false)
            {
                return "Could not find updater File";
            }

            // A path set in AltUpdaterPath wins over the UpdaterPath read from the catalogue file.
            FilePath ToolPath = AltUpdaterPath.HasValue ? AltUpdaterPath.Value : Updatefile.UpdaterPath;

            if (!ToolPath.Exists())
            { return $"File {ToolPath} does not exists"; }

            // The tool is opened only to prove it can be read, then disposed at once.
            var reader = FileReader.TryOpen(ToolPath);
            if (!reader.Success)
            {
                return $"Could not open toolpath {ToolPath}";
            }
            reader.Value.Dispose();

            // Entries for other apps are skipped. The first entry with this app's name decides the
            // outcome, and later entries with the same name are never reached.
            foreach (var version in Updatefile.Catalogue)
            {
                if (version.ApplicationName != APPLICIATION_NAME)
                { continue; }

                // An equal or older catalogue version means no update. With the app at 1.2.0, a
                // catalogue entry of 1.2.0 returns "App is on current version", while 1.3.0 goes
                // on to the file check.
                if (version.CurrentVersion.CompareTo(MyCurrentVersion) <= 0)
                {
                    return $"App is on current version";
                }

                if (!version.IsValid(UpdateFolder))
                {
                    return $"Could not access UpdateFile {version.GetPath(UpdateFolder)}";
                }

                // Nothing is launched here. The tool starts only when the caller invokes Execute.
                return new update(
                    version,
                    () => initUpdate(ToolPath)
                    );
            }
            return "No Update Information found";
        }

        /// <summary>
        /// The tool is started with its own folder as working directory and with arguments naming
        /// this app and its executable path. The current process is killed only after that start,
        /// so no code after Execute runs.
        /// </summary>
        private void initUpdate(FilePath UpdateToolPath)
        {
            var args = new AppCommand.UpdateRequest(APPLICIATION_NAME, CURRENT_RUNTIME_PATH);

            Process.Start(
                new ProcessStartInfo()
                {
                    FileName = UpdateToolPath.Path,
                    WorkingDirectory = (string)UpdateToolPath.GetParentDirectory(),
                    Arguments = args.PrintArgs(),
                });

            Process myself = Process.GetCurrentProcess();

            myself.Kill();
        }

        /// <summary>
        /// Bool: 
        /// true : return an 'update' that can be executed
        /// false : return reason the update could not be executed
        /// </summary>
        public record update
        {
            public update(AppVersion Version, Action Execute)
            {
                this.Version = Version;
                this.Execute = Execute;
            }

            public AppVersion Version { get; init; }

            public Action Execute { get; init; }

            /// <summary>
            /// Lets callers write var (version, execute) = update.
            /// </summary>
            public void Deconstruct(out AppVersion Version, out Action Execute)
            {
                Version = this.Version;
                Execute = this.Execute;
            }
        }
    }

    public class Server : AppUpdater
    {
        /// <summary>
        /// Arguments that fail to parse are echoed in the reason: ["-x", "y"] gives "Could not
        /// identify command args (-x, y)".
        /// </summary>
        public Validation PerformUpdate(String[] args)
        {
            if (!AppCommand.UpdateRequest.TryParse(args, out var request))
            {
                return "Could not identify command args (" + string.Join(", ", args) + ")";
            }

            return performUpdate(request);
        }

        /// <summary>
        /// The base step reports success without doing any work. Subclasses override it to carry
        /// out the request.
        /// </summary>
        protected virtual Validation performUpdate(AppCommand.UpdateRequest request)
        {
            return true;
        }

        /// <summary>
        /// Defaults to a no-op, so printing does nothing until a caller assigns a handler.
        /// </summary>
        public Action<String> Print { get; set; } = _ => { };
    }
}

public static class AppVersionExtensions
{
    /// <summary>
    /// A FileName is used as it stands only when it is absolute and exists. Any other name is
    /// combined with the update folder.
    /// </summary>
    public static FilePath GetPath(this AppVersion self, Folder UpdateFolder)
    {
        FilePath update = self.FileName;

        return update.IsAbolute() && update.Exists() ? update : UpdateFolder.CreatePath(update);
    }

    /// <summary>
    /// True only when the resolved file opens; the reader is disposed straight away.
    /// </summary>
    public static bool IsValid(this AppVersion self, Folder UpdateFolder)
    {
        var reader = FileReader.TryOpen(self.GetPath(UpdateFolder));
        if (reader.Success)
        {
            reader.Value.Dispose();
            return true;
        }
        return false;
    }
}

public class AppLibraryFile
{
    public FilePath UpdaterPath { get; set; } = "";
    public List<AppVersion> Catalogue { get; set; } = [];
}

public class AppVersion
{
    public String ApplicationName { get; set; } = "";
    public VersionNumber CurrentVersion { get; set; } = new(0, 0, 0);
    public String FileName { get; set; } = "";
}

public class AppVersionFile : FileSerializer<AppLibraryFile>
{
    public static string FileName => "ApplicationVersionFile";

    private const string COMMENT = "//";
    private const string ASSIGNMENT = ":";
    private const char PADDING = ' ';

    /// <summary>
    /// Only lines that begin exactly with "//" are dropped, so a comment with leading spaces
    /// reaches the parser.
    /// </summary>
    protected override IEnumerable<string> Enumerate(IEnumerable<string> input)
    {
        foreach (var line in input)
        {
            if (line.StartsWith(COMMENT) == false)
            { yield return line; }
        }
    }

    /// <summary>
    /// Writes the UpdaterPath line first, then for each entry its ApplicationName, CurrentVersion
    /// and FileName lines. The "\n\n" item, joined by "\n", leaves blank lines between entries.
    /// Each value line looks like "ApplicationName : Viewer".
    /// </summary>
    protected override string serialize(AppLibraryFile library)
    {
        List<string> lines = new(
            [
                $"{COMMENT} This is a comment",
                $"{COMMENT} Set the current Version of the app",
                "",
                serializeValue(nameof(library.UpdaterPath), library.UpdaterPath!), "",
            ]);

        //serialize the catalogue
        foreach (AppVersion version in library.Catalogue)
        {
            lines.Add(serializeValue(nameof(version.ApplicationName), version.ApplicationName));
            lines.Add(serializeValue(nameof(version.CurrentVersion), version.CurrentVersion.ToString()));
            lines.Add(serializeValue(nameof(version.FileName), version.FileName));
            lines.Add("\n\n");
        }
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Every ApplicationName key starts a new entry and appends it to the catalogue. Later
    /// CurrentVersion and FileName lines fill in that newest entry, so they must follow their
    /// ApplicationName line. Lines that come before any ApplicationName go into an entry that is
    /// never added to the catalogue. Unknown keys are ignored, and the method always returns true.
    /// </summary>
    protected override bool TryConsume(ITextEnumerator input, out AppLibraryFile match)
    {
        match = new AppLibraryFile();

        AppVersion currentApp = new AppVersion();
        String key, value;

        while (input.Any())
        {
            if (input.TrySplitAssignment(ASSIGNMENT, out key, out value))
            {
                switch (key)
                {
                    case nameof(match.UpdaterPath):
                        match.UpdaterPath = value;
                        break;
                    case nameof(currentApp.ApplicationName):
                        currentApp = new AppVersion()
                        {
                            ApplicationName = value
                        };
                        match.Catalogue.Add(currentApp);
                        break;
                    case nameof(currentApp.CurrentVersion):
                        currentApp.CurrentVersion = VersionNumber.Parse(value);
                        break;
                    case nameof(currentApp.FileName):
                        currentApp.FileName = value;
                        break;
                }
            }
            input = input.ConsumeLine();
        }
        return true;
    }

    /// <summary>
    /// Joins key and value with " : ", the colon padded by one space on each side.
    /// </summary>
    private string serializeValue(string key, string value)
    {
        return key + padded(ASSIGNMENT) + value;
    }

    private string padded(string c) => $"{PADDING}{c}{PADDING}";
}
