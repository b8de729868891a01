/*
 * Launches device searches as tracked tasks. Every public SearchDevice overload ends in
 * searchDevice. searchDevice wraps a ConnectDevice call on the granted IDeviceAccessControl in a
 * delegate and hands it to CreateTask with a display name and the launcher options.
 */
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.Models;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication.Connect
{
    public class DeviceSearchTask : DeviceTaskLauncherBase
    {
        private DeviceAccessTask<DRANOVEXDevice> searchDevice(IDeviceIdentifier identifier, TaskLauncherOptions handle) {
            DeviceAccessDelegate<DRANOVEXDevice> searchFunction = async (IDeviceAccessControl access) => {
                return await access.ConnectDevice(identifier);
            };

            return CreateTask(searchFunction, $"Search {identifier.FriendlySearchName()}", handle);
        }

        public ICompletableResult<DRANOVEXDevice> SearchDevice(IDeviceIdentifier identifier, TaskLauncherOptions handle) => searchDevice(identifier, handle);

        public ICompletableResult<DRANOVEXDevice> SearchDevice(IDeviceIdentifier identifier) {
            // The default options allow a search to be restarted and report success using the
            // device's friendly name.
            var handle = new TaskLauncherOptions {
                CanRestart = true,
                SuccessMessage = $"Device {identifier.FriendlyName()} found",
            };

            return SearchDevice(identifier, handle);
        }

        public ICompletableResult<DRANOVEXDevice> SearchDevice(DRANOVEXDeviceType type) {
            // A search by type alone builds its identifier from device ID 0 over UHF.
            var identifier = new DeviceIdentifier(0, type, CommType.UHF);

            return SearchDevice(identifier);
        }
    }
}
