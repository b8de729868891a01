using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Formatters;
using NorleRo.Types;
using System.Text.Json.Serialization;



namespace NorleRo.VirtualFiles
{
    /// <summary>
    /// Data structures and functions specifically designed to encode local paths into
    /// virtual paths that hide users folder structures. 
    /// </summary>
    public static partial class Network
    {


        public const string DELIMITER = "::";



        /// <summary>
        /// A backslash-separated path becomes its trimmed segments joined by "::", for example a
        /// path "C:\Users\Docs" gives "C:::Users::Docs".
        /// </summary>
        public static string createID(string path) => string.Join(DELIMITER, path.SplitTrimmed(@"\"));






        /// <summary>
        /// Encodes <paramref name="Root"/> and all of its members into <see cref="Network"/> types that reduce the full path down to the name of the file / folder 
        /// and form new ID paths that mask the user more.
        /// This also applies a file predicate to filter allowed files.
        /// </summary>
        public static Folder VirtualizeFolder(this FileSystem.Folder Root, Predicate<FilePath> allowedFiles, out PathDelegate pathDelegate)
        {
            // One delegate serves both encoding here and decoding later, so the caller gets it
            // back through the out parameter.
            var _path = new PathDelegate(Root);

            pathDelegate = _path;

            Path network_root = _path.Encode(Root);

            // Only files that pass the predicate are encoded; the rest never appear in the virtual
            // tree.
            IEnumerable<File> _createFileFromRoot(FileSystem.Folder folder)
            {
                return folder.Files.WherePredicate(allowedFiles).Select(_path.EncodeFile);
            }

            // Recurses depth-first; each subfolder is fully materialised with ToArray before it is
            // yielded.
            IEnumerable<Folder> _createFolderFromRoot(FileSystem.Folder folder)
            {
                foreach (var _subfolder in folder.Subfolders)
                {
                    Folder? _subfolder_result = null;
                    // A subfolder that throws while it or its children are encoded is dropped with
                    // its whole subtree, and its siblings are still processed.
                    try
                    {
                        var network_sub = _path.Encode(_subfolder);
                        _subfolder_result = new Folder(
                                 network_sub.Name,
                                 network_sub.PathID,
                                 _createFileFromRoot(_subfolder).ToArray(),
                                 _createFolderFromRoot(_subfolder).ToArray()
                                )
                        {
                            TimeStamp = Directory.GetLastWriteTimeUtc(_subfolder)
                        };
                    }
                    catch { }

                    if (_subfolder_result != null)
                    {
                        yield return _subfolder_result;
                    }
                }
            }

            // The root itself is not guarded, so an exception from reading the root propagates to
            // the caller.
            return new Folder(network_root.Name, network_root.PathID, _createFileFromRoot(Root).ToArray(), _createFolderFromRoot(Root).ToArray())
            {
                TimeStamp = Directory.GetLastWriteTimeUtc(Root)
            };
        }









        /// <summary>
        /// The isFile flag is a field outside the positional parameters, so it defaults to false
        /// unless set after construction.
        /// </summary>
        public record CompressedPath(string PathID, DateTime TimeStamp)
        {
            /// <summary>
            /// True if <see cref="PathID"/> points to a file. false if it points to a folder.
            /// </summary>
            public bool isFile = false;
        }












        /// <summary>
        /// Every encoded PathID is relative to the ID of Root, so decoding needs the same root that
        /// encoding used.
        /// </summary>
        public record PathDelegate(FileSystem.Folder Root)
        {
            /// <summary>
            /// Computed once per delegate and used as the prefix removed from every encoded ID.
            /// </summary>
            string RootID = createID(Root);

            /// <summary>
            /// Encodes the <paramref name="path"/> into a <see cref="Network.Path"/> equivalent, which 
            /// just contains the first and last part of the path
            /// </summary>
            public Path Encode(FilePath path)
            {
                // The name keeps its extension; the ID is the full ID with the root prefix trimmed
                // off.
                return new(
                    path.FileName(withExtension: true),
                    createID(path)
                        .TrimStart(RootID)
                    );
            }
            /// <summary>
            /// Same encoding as Encode, plus the file's timestamp taken at encoding time.
            /// </summary>
            public File EncodeFile(FilePath path)
            {
                return new(
                    path.FileName(withExtension: true),
                    createID(path)
                        .TrimStart(RootID)
                    )
                {
                    TimeStamp = path.FileDate()
                };
            }


            /// <summary>
            /// decodes the <paramref name="path"/> into a file path. Does not guarantee the file path exists.
            /// </summary>
            public FilePath Get(Path path)
            {
                // Turns the ID back into a backslash path under Root, so it only resolves where
                // backslash is a separator.
                var _paths = Root.CreateFile(
                    string.Join(
                        @"\",
                        path.PathID
                            .SplitTrimmed(DELIMITER)
                        )
                    );

                // A PathID holding ".." segments could climb above Root, so every decoded path is
                // checked before it is returned.
                return WithinRoot(_paths);
            }

            /// <summary>
            /// Creates a file path direct from a path ID. This id must also be in
            /// correct network ID format (uses <see cref="DELIMITER"/>).
            /// </summary>
            public FilePath FromID(string pathID)
            {
                // Same decoding as Get, but from a raw ID string, with the same root check.
                var _paths = Root.CreateFile(
                    string.Join(
                        @"\",
                        pathID
                            .SplitTrimmed(DELIMITER)
                        )
                    );

                return WithinRoot(_paths);
            }

            /// <summary>
            /// Throws UnauthorizedAccessException when the path resolves to a parent of Root or to
            /// another drive; an empty Root counts as the working directory.
            /// </summary>
            private FilePath WithinRoot(FilePath file)
            {
                // Both sides are made absolute first so that GetRelativePath compares like with
                // like.
                string rootFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(Root) ? "." : (string)Root);
                string relative = System.IO.Path.GetRelativePath(rootFull, System.IO.Path.GetFullPath(file));
                // Rooted means GetRelativePath found no common base, such as a different drive.
                if (relative == ".."
                    || relative.StartsWith(".." + System.IO.Path.DirectorySeparatorChar)
                    || relative.StartsWith(".." + System.IO.Path.AltDirectorySeparatorChar)
                    || System.IO.Path.IsPathRooted(relative))
                {
                    throw new UnauthorizedAccessException("Path ID resolves outside of the root folder.");
                }
                return file;
            }
        }



        /// <summary>
        /// Contains path information at the compatible manner for usesr and networking situations.
        /// This is made when the <see cref="PathDelegate"/> class encodes the paths. 
        /// </summary>
        public class Path : IHasName
        {
            /// <summary>
            /// Creates a new instance of the <see cref="Path"/> object. This object just contains the first part of the path
            /// and an ID that relates to the path.
            /// </summary>
            public Path(string Name, string PathID)
            {
                this.PathID = PathID;
                this.Name = Name;
            }

            /// <summary>
            /// An ID that points to the orignial path that this class created
            /// </summary>
            public string PathID { get; }

            /// <inheritdoc/>
            public string Name { get; }


            public override string ToString()
            {
                // Shows the ID with backslashes; it stays relative to the root and is not a full
                // local path.
                return string.Join(@"\", PathID.Split(DELIMITER));
            }
        }

        /// <summary>
        /// A <see cref="Path"/> with a known timestamp
        /// </summary>
        public partial class RelativePath : Path, IHasTimestamp
        {
            public RelativePath(string Name, string PathID) : base(Name, PathID)
            {
            }

            /// <summary>
            /// The REAL path of the item if user has access. This path of this item. 
            /// The last item is the name of the file / folder.
            /// <para>
            /// Warning: If this folder object is a networked one (ex. the client recieved it)
            /// you should treat this as a serialization ignored path, as there is no
            /// guarantee that the paths are formatted correctly for your machine.
            /// </para>
            /// </summary>
            [JsonIgnore]
            public string[] Path { get; }

            /// <summary>
            /// The last time the item was written to.
            /// </summary>
            public virtual DateTime TimeStamp { get; init; }
        }




        /// <summary>
        /// Stores the name of the file and its timestamp.
        /// </summary>
        public class File : RelativePath
        {
            /// <summary>
            /// The timestamp is set through the init accessor, as EncodeFile does.
            /// </summary>
            public File(string Name, string pathId) : base(Name, pathId)
            {
                
            }
        }

        /// <summary>
        /// Stores the name of the folder, a file list of all containing files that passed the 
        /// allowed files predicate, and lastly all containing folders.
        /// 
        /// stores the last timestamp of which the Folder was written to file.
        /// </summary>
        public class Folder : RelativePath
        {
            public Folder(string Name, string pathId, File[] Files, Folder[] Subfolders) : base(Name, pathId)
            {
                this.Files = Files;
                this.Subfolders = Subfolders;
            }

            public File[] Files { get; set; }
            public Folder[] Subfolders { get; set; }
        }
    }
}
