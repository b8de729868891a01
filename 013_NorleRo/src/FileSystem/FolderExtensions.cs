/*
 * Extension helpers that navigate, create and watch Folder trees. Recursive enumeration is lazy
 * and depth-first, with each folder's files before its subfolders. The path helpers build
 * backslash-separated paths by string concatenation. Track and TrackFiles create a TrackedFolder
 * and hand out its Scan method, so changes are detected only when the caller invokes that action.
 */
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace NorleRo.FileSystem
{
    public static class FolderExtensions
    {
        public static IEnumerable<FilePath> IterateFilesRecursivlyWithExtension(this Folder self, string extension)
        {
            // The comparison uses ==, so case and the presence of a leading dot must match exactly
            // what GetExtension returns.
            return self.IterateFilesRecursivly(f => f.GetExtension() == extension);
        }
        
        public static IEnumerable<FilePath> IterateFilesRecursivly(this Folder self, Predicate<FilePath> predicate)
        {
            return self.IterateFilesRecursivly()
                       .WherePredicate(predicate);
        }

        /// <summary>
        /// Yields the folder's own files first, then descends into each subfolder in turn. Nothing
        /// is read from disk until the caller enumerates.
        /// </summary>
        public static IEnumerable<FilePath> IterateFilesRecursivly(this Folder self)
        {
            foreach (var file in self.Files)
                yield return file;

            foreach (var folder in self.Subfolders)
                foreach (var file in folder.IterateFilesRecursivly())
                    yield return file;
        }

        /// <summary>
        /// Uses a plain string prefix test, so "C:\data2" counts as lying under "C:\data". On a
        /// match releativePath is the remaining tail, such as "\x" for "C:\data\x".
        /// </summary>
        public static bool IsSubdirectoryOf(this Folder self, Folder parent, out string releativePath)
        {
            releativePath = "";
            if (self.Location.Path.StartsWith(parent.Location.Path))
            {
                releativePath = parent.MakeRelative(self);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Yields the starting folder itself first, then every descendant depth-first.
        /// </summary>
        public static IEnumerable<Folder> IterateFoldersRecursivly(this Folder self)
        {
            yield return self;

            foreach (var folder in self.Subfolders)
                foreach (var f in folder.IterateFoldersRecursivly())
                    yield return f;
        }

        /// <summary>
        /// Builds Location\folderName\ after stripping leading backslashes from the name; the
        /// Folder constructor removes the trailing backslash again. With ensureCreated the
        /// directory is created, along with any missing parents.
        /// </summary>
        public static Folder Subfolder(this Folder self, string folderName, bool ensureCreated = false)
        {
            folderName = folderName.TrimStart(@"\");
            Folder subfolder = $"{self.Location}\\{folderName}\\";

            if (ensureCreated)
                subfolder.CreateFolder();

            return subfolder;
        }

        /// <summary>
        /// Returns the part after the folder's path, keeping its leading separator, or the path
        /// unchanged when it doesn't start with the folder's path.
        /// </summary>
        public static string MakeRelative(this Folder self, FilePath path)
        {
            if (path.Path.StartsWith(self.Location.Path))
                return path.Path.Substring(self.Location.Path.Length);
            else
                return path.Path;
        }


        /// <summary>
        /// Does nothing for an existing directory. Otherwise it creates missing parents recursively
        /// before creating this one.
        /// </summary>
        public static void CreateFolder(this Folder self)
        {
            if (self.IsValid)
                return;

            var parentFolder = self.Location.GetParentDirectory();
            if (!parentFolder.IsValid)
                parentFolder.CreateFolder();

            Directory.CreateDirectory(self);
        }
        /// <summary>
        /// Forward slashes become backslashes, and exactly one separator joins folder and name, so
        /// "a.txt" and "\a.txt" both give Location\a.txt.
        /// </summary>
        public static FilePath CreatePath(this Folder self, string Filename)
        {
            Filename = Filename.Replace("/", "\\");
            return Filename.StartsWith("\\") ? ($"{self.Location}{Filename}") : ($"{self.Location}\\{Filename}");
        }


        /// <summary>
        /// The returned object reports changes to both files and subfolders, but only when
        /// scanForChanges is called.
        /// </summary>
        public static ICanChange Track(this Folder self, out Action scanForChanges)
        {
            TrackedFolder tracker = new TrackedFolder(self);
            scanForChanges = tracker.Scan;
            return tracker;
        }

        public static ICanChange<List<FilePath>> TrackFiles(this Folder self, out Action scanForChanges)
        {
            TrackedFolder tracker = new TrackedFolder(self)
            {
                TrackSubfolder = false // We don't care about subfolders for FilePath tracking
            };
            scanForChanges = tracker.Scan;

            // Create an ICanChange that wraps the ISignal
            return new TransitiveChangable<List<FilePath>>(tracker.Changed,
                                                     () => tracker.Files.ToList());
        }
    }
}
