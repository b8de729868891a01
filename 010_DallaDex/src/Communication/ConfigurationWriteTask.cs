/*
 * Starts device tasks that write a parameter configuration or the current device time to the
 * device named by an IDeviceIdentifier. Each method takes a DeviceAccessFunction from the shared
 * ParameterWriteAccess and passes it to StartTask from the DeviceAccessControl base, with a label
 * naming the work and the target device.
 */
using DallaDex.Processing;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public class ConfigurationWriteTask : DeviceAccessControl
    {
        private ParameterWriteAccess configAccess = new ();
        public ICompletable WriteConfiguration(IDeviceIdentifier identifier, ParameterList Configuration)
        {
            // When the configuration holds a device ID parameter that reads as a number, that ID
            // labels the task and the device time is written first. Otherwise the task is labelled
            // with the list name and the time is left unchanged.
            if(Configuration.TryGetID(ParameterTable.SYSTEM._04_Device_ID.ID, out var p) 
                && p.TryAsNumber(out int id))
                return WriteConfiguration((uint)id,identifier, Configuration, true);
            else return StartTask(identifier, configAccess.WriteConfiguration(Configuration), $"Write {Configuration.Name} to {identifier.FriendlyName()}",nameof(WriteConfiguration));
        } 
        /// <summary>
        /// setDeviceTime defaults to false, so callers of this overload set the clock only when
        /// they ask for it.
        /// </summary>
        public virtual ICompletable WriteConfiguration(uint ConfigID,IDeviceIdentifier identifier , ParameterList Configuration,bool setDeviceTime=false)
        => StartTask(identifier, configAccess.WriteConfiguration(Configuration,setDeviceTime), $"Configuration for {identifier.DeviceType.FriendlyName()} {ConfigID}", nameof(WriteConfiguration));


        public ICompletable WriteDeviceTime(IDeviceIdentifier identifier) 
        => StartTask(identifier, configAccess.WriteDeviceTime(), $"Write Device Time to {identifier.FriendlyName()}", nameof(WriteDeviceTime));
    }
}
