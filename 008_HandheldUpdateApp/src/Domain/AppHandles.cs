/*
 * Declares the service contracts the updater is built from, nested in AppHandles: updating, backup
 * and restore, device listing with error recovery, firmware file selection, package fetching and
 * logging. SerialBootloaderHandler works alongside them. It uses static fields to pair an HHT V6
 * serial bootloader that reports no firmware version with an HHT V6 firmware device registered in
 * the same run. The order of registration decides which device's State object both end up sharing.
 * Later, selection lookups use the same handler to swap a selected V6 device for a connected
 * counterpart. TerminalAppIndexFile describes the index entry, with one firmware file slot per
 * terminal family.
 */
using Fronend.Modules;
using LanmeDex.FirmwareFiles;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.UI;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Threading.Tasks;
using DallaDex;
using NorleRo.Types;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using LanmeDex;
using TerminalDevice = HandheldUpdateApp.Classes.TerminalDevice;
using static System.Net.Mime.MediaTypeNames;

#pragma warning disable


namespace HandheldUpdateApp.Domain
{
	/// <summary>
	/// Acts as a container for the nested handle interfaces. Its body declares no other members.
	/// </summary>
	public class AppHandles : IAppHandle
	{
		public interface Updater
		{
			Task<Failable> Update(TerminalDevice device);
			/// <summary>
			/// The second overload takes an explicit firmware file. The first leaves the choice of
			/// firmware to the implementation.
			/// </summary>
			Task<Failable> Update(TerminalDevice device, Firmware firmwareFile);
		}
        public interface CollarBackup
        { 
			Task BackupTerminal(TerminalDevice device);
			Task RestoreTerminal(TerminalDevice device);
        }
        /// <summary>
        /// Gives the TerminalUpdater.Binding through IHasValue and a query view through Query.
        /// </summary>
        public interface AppState
            : IHasValue<TerminalUpdater.Binding>
        { 
            AppQueries Query { get; }
        }

        public interface Devices
        {
            /// <summary>
            /// Possible outcomes of QueryRecovery for a device after an error. The caller branches
            /// on which one comes back.
            /// </summary>
            enum ErrorRecovery
            {
                BackInBootloader,
                BackInFirmware,
                DiffrentDevice,
                UserDismissal,
            }

            IObservableList<TerminalDevice> DeviceList { get; }
            IVoidable<TerminalDevice> Selected { get; }
            Task<ErrorRecovery> QueryRecovery(TerminalDevice target);
        }

		public interface BinFiles
		{
			Task<FilePath> SelectFile(string title);
			Failable<Firmware> GetFirmware(TerminalDevice device);
		}

		public interface PackageProvider
		{
			Task<Failable<Firmware>> FetchFirmware(TerminalDevice device);
			Validation<VersionNumber> LatestVersion(TerminalDevice device);
		}

		public interface UpdateLog
        {
			void Started(TerminalDevice device, Firmware content);
            void Finished(TerminalDevice device, Failable result);
        }

        public interface BackupState
        { 
            /// <summary>
            /// Try-pattern lookup: returns whether a backup exists for the device, and hands it out
            /// through backup.
            /// </summary>
            public bool HasState(TerminalDevice device, out TerminalUpdateState.DeviceBackup backup);
        }

        public interface BackupLog
        { 
            /// <summary>
            /// SartedBackup and FinishedBackup bracket one backup run. FinishedBackup carries the
            /// run's result.
            /// </summary>
            Task SartedBackup(TerminalDevice device);
            Task FinishedBackup(TerminalDevice device, Failable result);
            /// <summary>
            /// Task recovering the backup from device state on SartedBackup and recovering and assigning to Device
            /// </summary>
            Task FinishedRecover(TerminalDevice device, Failable result);
        }

    }


    /// <summary>
    /// All state is static, so pairing carries across every caller in the process. Fields are set
    /// on registration and cleared once a pair is linked.
    /// </summary>
    internal sealed class SerialBootloaderHandler
    {        
        /// <summary>
        /// the serial bootloader that cannot be identified for lack of firmware versio reply,
        /// should be linked to a regular terminal if there is some device registered at the same time
        /// </summary>
        static TerminalDevice serialBootladerWithNoFirmware = null;
        /// <summary>
        /// Some most recently registered HHT, 
        /// </summary>
        static TerminalDevice someHHTV6 = null;

        /// <summary>
        /// Set in linkDevices to the firmware-side device of the latest pair. Read by
        /// UserAskedToSwitchToFirmware.
        /// </summary>
        static TerminalDevice lastLinkedDevice = null;

        /// <summary>
        /// Latest emitted hardware
        /// </summary>
        static IEnumerable<TerminalDevice> lastConnectedSnapshot;

        /// <summary>
        /// True only for an HHTV6 target whose DeviceID equals that of the last linked firmware
        /// device. Every other PCB type returns false at once.
        /// </summary>
        public static bool UserAskedToSwitchToFirmware(TerminalDevice target)
        {
            if (target.PCBType != TypePCB.HHTV6)
                return false;

            // the device user has switched in appstate fly-through
            return lastLinkedDevice != null && target.DeviceID == lastLinkedDevice.DeviceID;
        }

        /// <summary>
        /// Handles both orders. If the bootloader comes first, with a null version, it waits in
        /// serialBootladerWithNoFirmware until an HHTV6 arrives and is linked with
        /// bootloaderWasFirst true. If the HHTV6 comes first, it waits in someHHTV6, and the
        /// bootloader is linked on arrival with bootloaderWasFirst false.
        /// </summary>
        public static void OnSerialBootloaderRegistered(TerminalDevice terminal)
        {
            /// <summary>
            /// serial bootloaders are not always friendly, the firmware communication might have failed,
            /// this anticipates that pattern and populates device index (e.g GUID) that permits us to reconcile
            /// the device to a proper terminal instance
            /// </summary>
            if (terminal.PCBType == TypePCB.HHTV6)
            {
                // Overwritten on every HHTV6 registration, so the most recent one is what a later
                // bootloader pairs with.
                someHHTV6 = terminal;
                // this serial bootloader has no firmware
                // latch onto the hhtv6
                if (serialBootladerWithNoFirmware != null
                    && serialBootladerWithNoFirmware.FirmwareVersion == null)
                {
                    linkDevices(
                        anonymousBootloader: serialBootladerWithNoFirmware,
                        knownFirmware: terminal, true);
                }
            }
            // A serial bootloader that does report a firmware version skips pairing entirely.
            if (terminal.PCBType == TypePCB.HHTV6_Serial
                && terminal.FirmwareVersion == null)
            {
                // merge with internal device
                if (someHHTV6 != null)
                {
                    linkDevices(
                        anonymousBootloader: terminal,
                        knownFirmware: someHHTV6, bootloaderWasFirst: false);
                }
                else // wait for this *might not speak firmware version as expected*
                { 
                    // Only one unpaired bootloader is kept. A second one replaces the first.
                    serialBootladerWithNoFirmware = terminal;
                }
            }
        }
        
        /// <summary>
        /// Copies version and DeviceID from the firmware device onto the bootloader. It then makes
        /// both share one State object and recomputes HasFirmwareBug on it. Clearing both waiting
        /// slots makes each pairing happen once.
        /// </summary>
        private static void linkDevices(TerminalDevice anonymousBootloader, TerminalDevice knownFirmware, bool bootloaderWasFirst)
        {
            anonymousBootloader.FirmwareVersion = knownFirmware.FirmwareVersion;
            anonymousBootloader.DeviceID = knownFirmware.DeviceID;
            // Keeps the State of whichever device registered first, so anything already recorded
            // on it survives the merge.
            var stateObject = bootloaderWasFirst 
                ? anonymousBootloader.State : knownFirmware.State ;
            anonymousBootloader.State = stateObject;
            knownFirmware.State = stateObject;
            stateObject.HasFirmwareBug = TerminalQuery.HasFirmwareBug(knownFirmware);
            
            // Must run before someHHTV6 is cleared below. In both link paths someHHTV6 is the
            // knownFirmware device at this point.
            lastLinkedDevice = someHHTV6;

            someHHTV6 = null;
            serialBootladerWithNoFirmware = null;
        }


        /// <summary>
        /// Finds the connected device that stands for selected. It tries an exact DeviceID match
        /// first, then the PCB pairings serial-to-serial, serial-to-HHTV6 and HHTV6-to-serial. Each
        /// fuzzy match takes over selected's State. Non-V6 types return false with approximate left
        /// as selected.
        /// </summary>
        public static bool IsSerialBootloaderDevice(TerminalDevice selected, IEnumerable<TerminalDevice> connected, out TerminalDevice approximate)
        {
            lastConnectedSnapshot = connected;
            approximate = selected;
            if (selected.PCBType != TypePCB.HHTV6_Serial && selected.PCBType != TypePCB.HHTV6)
            { return false; }

            if (connected.TryGet(d => d.DeviceID == selected.DeviceID, out var exact))
            {
                approximate = exact;
                return true;
            }

            // For example, if a serial bootloader reconnects under a new DeviceID, the exact
            // lookup fails and any connected HHTV6_Serial is taken instead.
            if (pcbInterchange(TypePCB.HHTV6_Serial, TypePCB.HHTV6_Serial, out approximate))
            { 
                approximate.State = selected.State;
                return true; 
            }

            if (pcbInterchange(TypePCB.HHTV6_Serial, TypePCB.HHTV6, out approximate))
            { 
                approximate.State = selected.State;
                return true; 
            }

            if (pcbInterchange(TypePCB.HHTV6, TypePCB.HHTV6_Serial, out approximate))
            { 
                approximate.State = selected.State;
                return true; 
            }


            return false; 


            // True when selected has PCB type self and connected holds a device of type other,
            // which is returned in match.
            bool pcbInterchange(TypePCB self, TypePCB other, out TerminalDevice match)
            {
                match = null;
                return selected.PCBType == self
                    && connected.TryGet(c => c.PCBType == other, out match)
                    ;
            }
        }
    }
}

namespace HandheldUpdateApp.Domain
{
    /// <summary>
    /// The index name and one File entry per firmware family. Each entry starts out non-null.
    /// </summary>
    public class TerminalAppIndexFile : DallaDex.DevOps.Network.IndexFile
    {
        public override string index { get; set; } = "terminal_updater_v1";

        public _firmwares firmwares { get; set; } = new();
        public class _firmwares
        { 
            public DallaDex.DevOps.Network.IndexFile.File HHTV6 = new();

            public DallaDex.DevOps.Network.IndexFile.File HHTV7 = new();

            public DallaDex.DevOps.Network.IndexFile.File RTV7 = new();

            public DallaDex.DevOps.Network.IndexFile.File RTV6 = new();
        }
    }
}
