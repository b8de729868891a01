/*
 * Handles key files and the handles views use to act on them. KeyFileHandle wraps a key file
 * management service. It exposes the service's key files and folders as list channels and loads
 * the folder paths stored under the application name at construction. AddFolders and RemoveFolders
 * write the folder list back to disk after each change. The extension methods look up a key file
 * by device ID given as an object, a uint or a numeric string. DropOffViewHandle and
 * KeyfileAppHandle are decorators whose delegates are set at init and otherwise report a failure
 * through MissionLog.
 */
using DevUI.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DallaDex.Configuration.Devices;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;

namespace RTA.Handles
{
    public class DropOffViewHandle : HandleDecorator
    {
        public System.Action<IDeviceIdentifier, ReleaseTransmitter> ReadConfiguration { get; init; }
            = (NorleRo.Types.IDeviceIdentifier dev, LanmeDex.ReleaseTransmitter tm) => NorleRo.Logging.MissionLog.Failed("DropOffView", "ReadConfiguration");
        public System.Action<IDeviceIdentifier, ReleaseTransmitter, DropOffUserSettings> WriteFireConfiguration { get; init; }
                = (NorleRo.Types.IDeviceIdentifier dev, LanmeDex.ReleaseTransmitter tm, DallaDex.Configuration.Devices.DropOffUserSettings settings) => NorleRo.Logging.MissionLog.Failed("DropOffView", "ReadConfiguration");
        public System.Func<IDeviceIdentifier, ReleaseTransmitter, ICompletableResult> SetDeviceTime { get; init; }
                = (NorleRo.Types.IDeviceIdentifier dev, LanmeDex.ReleaseTransmitter tm) => NorleRo.Logging.MissionLog.Failed("DropOffView", "ReadConfiguration");
        /// <summary>
        /// An empty default list lets views enumerate it without a null check.
        /// </summary>
        public IReadOnlyList<DRANOVEXDropOff> ConfiguredDropOffs { get; init; } = new List<DRANOVEXDropOff>();

        public DropOffViewHandle(IAppHandle other) : base(other)
        {
        }
    }

    public static class IKeyFileHandleExtensions
    {
        /// <summary>
        /// Wraps the single folder in a list so it goes through RemoveFolders and the folder list
        /// is saved.
        /// </summary>
        public static void RemoveFolder(this IKeyFileHandle self, DallaDex.KeyFiles.KeyFileFolder folder) => self.RemoveFolders(folder.ToSingleElementList());

        /// <summary>
        /// The uint ID is cast to int for the lookup; in the default unchecked context, IDs above
        /// int.MaxValue become negative keys.
        /// </summary>
        public static bool IsKeyfile(this IKeyFileHandle self, NorleRo.Types.IHasDeviceID id, out DallaDex.KeyFiles.KeyFile keyfile) => self.Keyfiles.Value.TryGetID((int)id.DeviceID, out keyfile);
        /// <summary>
        /// Wraps the bare number in _id so it can use the IHasDeviceID overload.
        /// </summary>
        public static bool IsKeyfile(this IKeyFileHandle self, uint id, out DallaDex.KeyFiles.KeyFile keyfile) => self.IsKeyfile(new _id(id), out keyfile);
        public static bool IsKeyfile(this IKeyFileHandle self, string id, out DallaDex.KeyFiles.KeyFile keyfile)
        {
            // The out parameter must be assigned even when parsing fails. For example, "42" looks
            // up device 42, while "abc" or "-1" return false with keyfile null.
            keyfile = null;
            return uint.TryParse(id, out var result) ? self.IsKeyfile(result, out keyfile) : false;
        }
        /// <summary>
        /// Minimal IHasDeviceID carrying only the parsed number.
        /// </summary>
        private record _id(uint DeviceID) : NorleRo.Types.IHasDeviceID;
    }

    public class KeyFileHandle : NorleRo.CleanUp.DisposableObject, IOwner, IKeyFileHandle
    {
        /// <summary>
        /// Persists the folder paths for this application name between runs.
        /// </summary>
        private DallaDex.FileSystem.KeyFiles.UserKeyfileFolder storedFolders;

        public IListChannel<DallaDex.KeyFiles.KeyFile> Keyfiles { get; }
        public IListChannel<DallaDex.KeyFiles.KeyFileFolder> KeyFileFolders { get; }

        private DallaDex.FileSystem.KeyFiles.KeyfileManagementService service = new();

        public KeyFileHandle(string ApplicationName)
        {
            // Both channels are created over the service's collections and disposed with this
            // handle.
            Keyfiles = new ListChannel<DallaDex.KeyFiles.KeyFile>(service.Keyfiles).Named("Keyfiles").DisposeWith(this);
            KeyFileFolders = new ListChannel<DallaDex.KeyFiles.KeyFileFolder>(service.Folder).Named("KeyFileFolders").DisposeWith(this);


            storedFolders = new(ApplicationName);
            // The stored paths go to the service directly, so loading does not write the list back
            // to disk.
            service.AddFolders(storedFolders.FolderPaths.Select(f => (FilePath)f));
        }

        public void AddFolders(System.Collections.Generic.IEnumerable<FilePath> path)
        {
            service.AddFolders(path);
            saveFoldersToDisk();
        }

        public void RemoveFolders(System.Collections.Generic.IEnumerable<DallaDex.KeyFiles.KeyFileFolder> folders)
        {
            service.RemoveFolders(folders);
            saveFoldersToDisk();
        }
        private void saveFoldersToDisk()
        {
            // Only folders whose location is a directory are written, so other entries in the
            // channel are not kept.
            var folderStrings = this.KeyFileFolders.Value.Where(f => f.Location.IsDirectory()).Select(f => f.Location.Path);
            storedFolders.SavePaths(folderStrings);
        }

        /// <summary>
        /// Rescans through the service; the folder list on disk is not touched.
        /// </summary>
        public void Refresh() => service.Scan();

        /// <summary>
        /// Adds through the service without calling saveFoldersToDisk; the service supplies
        /// notifyChanges to the caller.
        /// </summary>
        public void AddFolderUnsave(DallaDex.KeyFiles.KeyFileFolder folder, out System.Action notifyChanges)
        {
            service.AddFolderUnsave(folder, out notifyChanges);
        }
    }

    public class KeyfileAppHandle : HandleDecorator
    {
        public TransmitterDeviceMission AddKeyfiles { get; init; }
            = (System.Collections.Generic.List<NorleRo.Types.IHasDeviceID> d, LanmeDex.ReleaseTransmitter tm) => failedInit("AddKeyfiles");
        public TransmitterDeviceMission RemoveKeyfiles { get; init; }
            = (System.Collections.Generic.List<NorleRo.Types.IHasDeviceID> d, LanmeDex.ReleaseTransmitter tm) => failedInit("RemoveKeyfiles");
        public System.Action<System.Collections.Generic.IEnumerable<DallaDex.KeyFiles.KeyFileFolder>> RemoveFolder { get; init; }
            = (System.Collections.Generic.IEnumerable<DallaDex.KeyFiles.KeyFileFolder> folder) => failedInit("RemoveFolder");

        public KeyfileAppHandle(IAppHandle other) : base(other)
        {
        }

        /// <summary>
        /// Shared default for all three delegates, which records a failed mission under this
        /// class's name.
        /// </summary>
        private static NorleRo.Interfaces.ICompletableResult failedInit(string name) => NorleRo.Logging.MissionLog.Failed(nameof(KeyfileAppHandle), name);
    }
}
