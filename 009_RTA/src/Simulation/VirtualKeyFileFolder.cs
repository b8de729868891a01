using DallaDex.KeyFiles;
using NorleRo.FileSystem;
using System.Collections.Generic;

namespace RTA.Simulation
{
    /// <summary>
    /// In-memory key file folder whose files are added by ID, not by scanning disk.
    /// </summary>
    public class VirtualKeyFileFolder : KeyFileFolder
    {
        const string path = "VirtualKeyFileFolder";
        public VirtualKeyFileFolder() : base(path)
        {
            this.folder = new Folder(path);
        }

        public void AddID(uint DeviceID)
        {
            // The file name is built from the folder path and the ID, for example
            // "VirtualKeyFileFolder -> 42".
            var keyfile = new KeyFile(path + $" -> {DeviceID}", DeviceID);
            keyfiles.Add(keyfile);
        }

        public override int ID { get; } = 65535;

        public override string Name => "Virtual Keyfile Folder";

        /// <summary>
        /// Returns its own list, not a copy, so later AddID calls show up in it.
        /// </summary>
        public void Scan(out List<KeyFile> newKeyfiles)
        {
            newKeyfiles = keyfiles;
        }

        /// <summary>
        /// Nothing of this folder is on disk: its list changes only through AddID, so a rescan
        /// keeps it as it is.
        /// </summary>
        public override bool HasChanged() => false;
    }
}
