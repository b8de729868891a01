/*
 * A Folder that remembers the files and subfolders seen at its last scan and raises Changed when a
 * scan finds a different set. Detection works by polling, so nothing is reported until Scan is
 * called.
 */
using NorleRo.Linq;
using NorleRo.Reactive;

namespace NorleRo.FileSystem
{
    public class TrackedFolder : Folder, ICanChange
    {
        public bool TrackSubfolder { get; set; } = true;
        public bool TrackFiles { get; set; } = true;

        List<FilePath> seenFiles = new();
        List<Folder> seenFolders = new();

        public TrackedFolder(string path) : base(path)
        {
            
        }
        Signal changed = new();
        public ISignal Changed => changed;

        /// <summary>
        /// Files are checked before subfolders, so a single Scan can notify twice.
        /// </summary>
        public void Scan()
        {
            if (TrackFiles)
            {
                scanFiles();
            }
            
            if (TrackSubfolder)
            {
                ScanSubfolder();
            }
        }

        void scanFiles()
        {
            var current = Files.ToList();
            // The sets count as equal when the counts match and every previously seen entry is
            // still present; order alone doesn't matter. The seen list starts empty, so the first
            // scan fires whenever the folder has any files.
            var unchanged = seenFiles.All(old => current.Contains(old)) && current.Count == seenFiles.Count;
            seenFiles = current;

            if (!unchanged)
                changed.Notify();
        }

        void ScanSubfolder()
        {
            var current = Subfolders.ToList();
            var unchanged = seenFolders.All(old => current.Contains(old)) && current.Count == seenFolders.Count;
            seenFolders = current;

            if (!unchanged)
                changed.Notify();
        }

    }
}
