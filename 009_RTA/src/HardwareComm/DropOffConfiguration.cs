/*
 * Runs three device tasks on drop-off devices through CreateTask: setting the device time, writing
 * user settings, and reading the configuration. Each task first gets the device from
 * getCachedOrConnect, which looks in the local dropOffs list and otherwise connects through the
 * transmitter. Any failed step stops the task and returns that step's exception. Only
 * configurateDropOff adds devices to dropOffs, after a successful read. A device that was only
 * connected is therefore reconnected by the next task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using DallaDex.Communication;
using DallaDex.Configuration.Devices;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.SystemClasses;
using NorleRo.Types;

namespace RTA.HardwareComm
{
    /// <summary>
    /// Seperation of Concern (SoC) Logic (Business & Control Logic) from Window Graphics for Clean Code
    /// - Seperation of user interactions and storage to reflect from UI changes
    /// </summary>
    public class DropOffConfiguration : DeviceTaskLauncherBase
    {
        #region Properties
        /// <summary>
        /// Holds devices whose configuration was read successfully, keyed by ID through TryGetID; a
        /// later ReplaceOrAdd swaps in the newer object for the same device.
        /// </summary>
        List<DRANOVEXDropOff> dropOffs { get; } = new List<DRANOVEXDropOff>();

        /// <summary>
        /// Returns the same list instance, so readers see devices added by later tasks.
        /// </summary>
        public IReadOnlyList<DRANOVEXDropOff> RecentDropOffs => dropOffs;
        #endregion

        #region Attributes
        /// <summary>
        /// Shared by every task of this instance; it does both writing user settings and reading
        /// configuration.
        /// </summary>
        DropOffConfigBuilder builder { get; } = new DropOffConfigBuilder();
        #endregion

        public ICompletableResult SetDeviceTime(IDeviceIdentifier ID, ReleaseTransmitter transmitter)
        {
            var description = $"Set Device Time for {ID}";

            return CreateTask(setDeviceTime(ID, transmitter), description);
        }

        /// <summary>
        /// Takes the connect and parameter channels from the access object and sets the time only
        /// once a drop-off is in hand.
        /// </summary>
        private DeviceAccessDelegate setDeviceTime(IDeviceIdentifier ID, ReleaseTransmitter transmitter) => new DeviceAccessDelegate(async (access) =>
        {
            var connectComm = access.Connect();
            var parameterComm = access.Parameter();
            var dropOff = await this.getCachedOrConnect(ID, transmitter, connectComm);
            if (dropOff.Failed) return dropOff.Exception;

            return await dropOff.Value.SetDeviceTimeUTC_RF(parameterComm, connectComm);
        });

        public ICompletableResult WriteDropOffConfiguration(IDeviceIdentifier ID, DropOffUserSettings settings, ReleaseTransmitter transmitter)
        {
            var description = "Write Drop Off Fire Configuration";

            return CreateTask(writeDropOffConfigurationTask(ID, settings, transmitter), description);
        }

        /// <summary>
        /// Writes settings before configuring, so a first-time read already sees the new values; an
        /// already configured device is not read back after the write.
        /// </summary>
        private DeviceAccessDelegate writeDropOffConfigurationTask(IDeviceIdentifier ID, DropOffUserSettings settings, ReleaseTransmitter transmitter) => new DeviceAccessDelegate(async (access) =>
        {
            var connectComm = access.Connect();
            var parameterComm = access.Parameter();
            var dropOff = await this.getCachedOrConnect(ID, transmitter, connectComm);
            if (dropOff.Failed) return dropOff.Exception;

            // Write
            var writeResult = await builder.WriteUserSettings(dropOff, settings, parameterComm);
            if (writeResult.Failed) return writeResult.Exception;

            // Configure, if not already configured
            if (!dropOff.Value.IsConfigured())
            {
                // Besides reading, this puts the device into dropOffs, so the next task on the
                // same ID skips connecting.
                var configure = await this.configurateDropOff(access, dropOff);
                if (configure.Failed) return configure.Exception;
            }

            return true;
        });

        public ICompletableResult ReadDropOffConfiguration(IDeviceIdentifier ID, ReleaseTransmitter transmitter)
        {
            var description = "Read Drop off Configuration";

            return CreateTask(readDropOffConfigurationTask(ID, transmitter), description);
        }

        /// <summary>
        /// Always reads the configuration, whether or not the device is already configured, then
        /// replaces the transmitter's entry for this identifier with the refreshed device.
        /// </summary>
        private DeviceAccessDelegate readDropOffConfigurationTask(IDeviceIdentifier identifier, ReleaseTransmitter transmitter) => new DeviceAccessDelegate(async (access) =>
        {
            IConnectComm connectComm = access.Connect();
            var dropOff = await this.getCachedOrConnect(identifier, transmitter, connectComm);
            if (dropOff.Failed) return dropOff.Exception;

            var configure = await this.configurateDropOff(access, dropOff);
            if (configure.Failed) return configure.Exception;

            // Write Configuration back to Transmitter resp. to Proxy of VHM
            transmitter.Replace(identifier, dropOff);

            return true;
        });
        #region Helpers
        /// <summary>
        /// Registers fresh parameter and data channels with the access object and uses the returned
        /// instances for the read; the device is cached only if Configurate succeeds.
        /// </summary>
        private async Task<Failable<DRANOVEXDropOff>> configurateDropOff(IDeviceAccessControl Comm, DRANOVEXDropOff dropOff)
        {
            var parameterComm = Comm.AddComm(new ParameterComm());
            var dataComm = Comm.AddComm(new DataComm());

            // Read Configuration
            var configureResult = await builder.Configurate(dropOff, parameterComm, dataComm);
            if (configureResult.Failed) return configureResult.Exception;

            // Remember Drop off > Drop Off Window locally
            dropOffs.ReplaceOrAdd(dropOff);

            return dropOff;
        }
        /// <summary>
        /// A cached device is re-bound to the given transmitter through SetProxy; an uncached one
        /// is connected and type-checked, but not added to the cache here.
        /// </summary>
        private async Task<Failable<DRANOVEXDropOff>> getCachedOrConnect(IDeviceIdentifier ID, ReleaseTransmitter transmitter, IConnectComm comm)
        {
            if (!dropOffs.TryGetID(ID, out var dropOff))
            {
                var dropOffResult = await comm.Connect(transmitter, ID);
                if (dropOffResult.Failed) return dropOffResult.Exception;
                // A connected device of another type is rejected with an exception that names the
                // value.
                if (!(dropOffResult.Value is DRANOVEXDropOff)) return new Exception($"{dropOffResult.Value} is not a Drop Off");

                return (DRANOVEXDropOff)dropOffResult.Value;
            }
            else
            {
                // If already in Cache, than use Connect Port > set Proxy for communciation
                // Set Proxy of Drop off : T-Line Client access
                dropOff.SetProxy(transmitter);
                return dropOff;
            }
        }

        #endregion
    }
}
