/*
 * Declares the entry types an index holds: keyed items, files with a path and version, and
 * releases that also name an executable. It also provides a wrapper that exposes a release with a
 * parsed version and a download callback.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;

namespace DallaDex.DevOps.Network;

public partial class IndexFile
{
    public class Identifier
    {
        public string key = default!;
    }
    public class Release : File
    {
        public string date = default!;
        public string Changes = default!;
        public string exe = default!;
    }

    [System.Diagnostics.DebuggerDisplay("{path}")]
    public class File : Identifier
    {
        public string description = default!;
        public string version = "";
        public string path = "";
    }
}
public class IndexFileHandle
{

    public record Release(IndexFile.Release data) : Wrapper<IndexFile.Release>(data)
    {
        /// <summary>
        /// Parsed once when the record is built, from the release's version and date strings.
        /// </summary>
        public VersionNumber Version { get; } = VersionNumber.Parse(data.version, data.date);
        public string ExecutableName => _data.exe;
        public string Description => _data.description;
        /// <summary>
        /// Required, so each Release must be created with a delegate that downloads it into a given
        /// folder and returns the resulting file path.
        /// </summary>
        public required DownloadReleaseDelegate Download;
    }

    public delegate Task<Failable<FilePath>> DownloadReleaseDelegate(Folder targetLocation);
}
