/*
 * Turns a configured path string into a Folder. An existing directory is used as it is; otherwise
 * the code climbs from the current directory once for each leading ".." segment.
 */
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace NorleRo.FileSystem
{

    public sealed class RootFolder : IHasValue<Folder>
    {
        public enum start
        {
            CurrentDirectory,
            ProcessDirectory,
            UserTempFolder
        }
        public static implicit operator RootFolder(string s) => new RootFolder()
        {
            Path = s,
            RelativeTo = start.CurrentDirectory
        };


        public Folder Value => getFolder();

        /// <summary>
        /// For a missing Path "..\..\x", each loop step trims a backslash and then ".." and moves
        /// up one parent, ending two levels up. The trailing "x" is not appended, the climb stops
        /// at the filesystem root, and RelativeTo plays no part here.
        /// </summary>
        private Folder getFolder()
        {
            if (Directory.Exists(Path))
                return Path;

            Folder newRoot = Directory.GetCurrentDirectory();
            string remainingPath = Path;

            while ((remainingPath.StartsWith("..") || remainingPath.StartsWith(@"\..")) && newRoot.ParentFolder.HasValue(out var parentFolder))
            {
                newRoot = parentFolder;
                remainingPath = remainingPath.TrimStart(@"\").TrimStart("..");
            }

            return newRoot;
        }

        public string Path { get; set; } = "";
        public start RelativeTo { get; set; } = start.ProcessDirectory;
    }



}
