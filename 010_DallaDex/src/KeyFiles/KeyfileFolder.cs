/*
 * Keeps an in-memory list of the keyfiles found in a folder. HasChanged scans the folder again.
 * When the number of keyfile files differs from the cached list, it rebuilds the list, reusing
 * cached entries by path and parsing only the new files.
 */
using Serilog;
using Serilog.Events;
using System.Diagnostics;
using System.Text.Json.Serialization;
using DallaDex.Devices;
using NorleRo.Classes;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.KeyFiles
{
    [DebuggerDisplay("Keyfile ID: {DeviceID}")]
    public record KeyFile(FilePath Path, uint DeviceID) : IHasID, IHasDeviceID
    {
        /// <summary>
        /// Casts the unsigned ID to int; in the default unchecked context, 0x80000000 becomes
        /// -2147483648.
        /// </summary>
        public int ID => (int)DeviceID;
    }
   
    [DebuggerDisplay("KeyfileFolder {Name} Keyfiles: {Keyfiles.Count}")]
    public class KeyFileFolder : IHasID, IHasName
    {
        protected Folder folder;
        public virtual int ID => folder.ID;
        public virtual string Name => folder.Name;

        public FilePath Location => folder.Location;

        public IReadOnlyList<KeyFile> Keyfiles => keyfiles;

        protected List<KeyFile> keyfiles = new List<KeyFile>();

        public KeyFileFolder(string path) : base()
        {
            folder = new Folder(path);
        }

        public virtual bool HasChanged()
        {
            // For a faster short circuit, count keyfile files first
            var keyfileFiles = folder.Files.Where(f => f.IsKeyfile()).ToList();

            // Equal counts are taken to mean no change, and the cached list is kept as it is.
            if (keyfiles.Count == keyfileFiles.Count)
                return false;

            // Build a lookup: Path -> existing KeyFile
            var existingLookup = keyfiles.ToDictionary(k => k.Path, k => k);

            var result = new List<KeyFile>();

            foreach (var filePath in keyfileFiles)
            {
                if (existingLookup.TryGetValue(filePath, out var existing))
                {
                    result.Add(existing);
                }
                else
                {
                    var res = filePath.GetKeyfile();
                    // Files that can't be read as keyfiles are left out. For example, with 3
                    // cached and 4 on disk, three entries are reused and one file is parsed.
                    if (res.Success)
                        result.Add(res);
                }
            }

            keyfiles = result;
            return true;
        }
    }
}
