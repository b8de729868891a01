/*
 * Builds and maintains the drop-off configuration of a device over parameter communication.
 * CanConfig selects devices whose PCB device type includes the drop-off category, and Initialize
 * wraps such a device as a DRANOVEXDropOff. Configurate first loads factory telemetry and system
 * time, then reads all user-access drop-off parameters, fills missing times from defaults and
 * merges the read values into the telemetry. WriteUserSettings and ReadUserSettings move user
 * settings to and from the device, and each returns the exception of its first failed transfer.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DallaDex.Communication;
using IxdaVel.Driver;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Reactive;
using NorleRo.Types;
using NorleRo.Interfaces;
using DallaDex.Configuration.DeviceBuilders;

namespace DallaDex.Configuration.Devices
{
    public class DropOffConfigBuilder : IDeviceConfigBuilder
    {
        public bool CanConfig(SoftwareIdentifier SoftwareID)
            => SoftwareID.PCB.DeviceType.GetDeviceCategories().Contains(DRANOVEXDevCat.DropOff);

        public Failable<DRANOVEXDevice> Initialize(DRANOVEXDevice device) => new DRANOVEXDropOff(device);
        public async Task<Failable> WriteUserSettings(DRANOVEXDropOff dropOff, DropOffUserSettings settings, IParameterComm comm)
        {
            ParameterList userSettings = DropOffUserSettings.ToParameterList(settings).Named("Drop Off Fire Settings");

            // On failure the drop-off keeps its previous UserSettings and Telemetry.
            Failable writeSettings = await comm.Write(dropOff, userSettings);
            if (writeSettings.Failed) return writeSettings.Exception;

            dropOff.UserSettings = settings;
            if (dropOff.Telemetry.HasValue)
            {
                // replace parameters that exist already, otherwise just add them
                dropOff.Telemetry.Value.AddOrUpdate(userSettings);
            }
            return true;
        }
        public async Task<Failable<DropOffUserSettings>> ReadUserSettings(DRANOVEXDropOff dropOff, IParameterComm parameter)
        {
            UserParameterRequest userparameters = new UserParameterRequest { ParameterDefinitions.DROP_OFF.All.Where(p => p.Access.IsUserParam) }.Named("User Configuration");
            Failable<ParameterList> paramResult = await parameter.Read(dropOff, userparameters);
            if (paramResult.Failed) return paramResult.Exception;
            return DropOffUserSettings.FromParameters(paramResult);
        }
        /// <summary>
        /// Evaluated once when the builder is constructed, so the absolute default is two years
        /// after that moment, and the relative default is 728 days.
        /// </summary>
        private DropOffUserSettings defaultDropOffSettings { get; } = new DropOffUserSettings()
        {
            AbsoluteTime = DateTime.UtcNow.AddYears(2),
            RelativeTime = TimeSpan.FromDays(2 * 364),
        };
        public async Task<Failable<DRANOVEXDropOff>> Configurate(DRANOVEXDropOff DropOff, IParameterComm parameter, IDataComm data)
        {
            Failable factoryConfig = await DropOff.ConfigureFactory(parameter);
            if (factoryConfig.Failed) return factoryConfig.Exception;

            UserParameterRequest userparameters = new UserParameterRequest { ParameterDefinitions.DROP_OFF.All.Where(p => p.Access.IsUserParam) }.Named("User Configuration");
            Failable<ParameterList> userResult = await parameter.Read(DropOff, userparameters);
            if (userResult.Failed) return userResult.Exception;

            DropOffUserSettings settings = DropOffUserSettings.FromParameters(userResult);
            // Only missing times are filled and Mode stays as read. With Mode Off the defaults are
            // stored, but ToParameterList then writes the mode alone.
            if (settings.RelativeTime == null) settings.RelativeTime = defaultDropOffSettings.RelativeTime;
            if (settings.AbsoluteTime == null) settings.AbsoluteTime = defaultDropOffSettings.AbsoluteTime;

            DropOff.UserSettings = settings;
            // Telemetry holds the factory parameters set by ConfigureFactory above, and the user
            // values are appended after them.
            DropOff.Telemetry.Value = new ParameterList(DropOff.Telemetry.Value.Concat(userResult.Value), false);

            return DropOff;
        }
    }
}
