/*
 * Extension methods that fill a configured device's SystemTime and Telemetry, both of which
 * IsConfigured requires. ConfigureFactory loads factory telemetry and takes the device time from
 * it. SetDeviceTimeUTC writes a new device time, reads it back and stores the result, and the RF
 * variant opens a connection first. The time-setting methods return the exception of their first
 * failed step.
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Linq;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo;
using NorleRo.Generics;
using DallaDex.Communication;
using System.Reactive.Disposables;
using NorleRo.Reactive;
using LanmeDex.Parameters;
using NorleRo.Extensions;
using NorleRo.Classes;
using NorleRo.Types;
using DallaDex.Devices;
using IxdaVel.Driver;

namespace DallaDex.Configuration.Devices
{
    public static class IConfiguratedDeviceExtensions
    {
        public static bool IsConfigured(this IConfiguredDevice self)
            => (self.SystemTime.HasValue && self.Telemetry.HasValue);

        public async static Task<Failable> SetDeviceTimeUTC_RF<TDevice>(
            this TDevice                    self,
            IParameterComm                  paramComm,
            IConnectComm                    connectComm)
            where TDevice : DRANOVEXDevice, IConfiguredDevice
        {
            TDevice device = self;
            if (device.IsRF())
            {
                // Wired devices skip this step and go straight to the write.
                Failable result = await connectComm.Connect(device);
                if (result.Failed) return result.Exception;
            }
            return await SetDeviceTimeUTC(self, paramComm);
        }
        public async static Task<Failable> SetDeviceTimeUTC<TDevice>(
            this TDevice                    self,
            IParameterComm                  paramComm)
            where TDevice : DRANOVEXDevice, IConfiguredDevice
        {
            TDevice device = self;
            DateTime timestamp = DateTime.UtcNow.AddHours(1);
            ParameterList systemTime = new ParameterList(false)
            {
                ParameterDefinitions.SYSTEM._05_DeviceTime.AddParameterValue(timestamp)
            };
            Failable writeResult = await paramComm.Write(device, NorleRo.Interfaces.BaseInterfaceExtensions.Named(systemTime, timestamp.ToString("dd.MM.yy, HH:mm:ss")));
            if (writeResult.Failed) return writeResult.Exception;
            if (writeResult)
            {
                // Reads the same parameter back to see what the device actually holds.
                Failable<ParameterList> readback = await paramComm.Read(device, systemTime);
                if (readback.Failed) return readback.Exception;
                DateTime? value = readback.Value.ValueOrNull(ParameterDefinitions.SYSTEM._05_DeviceTime).AsDateTime();
                // is the device time close to the configured time?
                if (
                    (self as IConfiguredDevice) is IConfiguredDevice config &&
                    value != null && (DateTime)value <= timestamp.AddSeconds(30))
                {
                    // Stored only when the readback is no later than 30 seconds after the written
                    // time. For example, written 10:00:00 and read 10:00:12 is kept, but 10:00:45
                    // is not. The conversion stamps the DeviceTime with the moment of this
                    // assignment.
                    config.SystemTime.Value = (DeviceTime)(DateTime)value;
                }
            }
            return true;
        }
        public async static Task<Failable> ConfigureFactory<TDevice>(
            this TDevice                    self,
            IParameterComm                  paramComm)
            where TDevice : DRANOVEXDevice,IConfiguredDevice
        {
            TDevice device = self;

            // the Factory parameters
            Failable<DeviceTelemetry> telemResult = await paramComm.GetDeviceTelemetry(self);

            // On success Telemetry becomes the factory parameter list, and SystemTime is set only
            // when that list holds a device time.
            if (telemResult.Success)
            {
                self.Telemetry.Value  = telemResult.Value.FactoryParameter;
                var time = telemResult.Value.FactoryParameter.ValueOrNull(ParameterDefinitions.SYSTEM._05_DeviceTime).AsDateTime();
                if (time != null) device.SystemTime.Value = (DeviceTime)(DateTime)time;
            }
            else
            {
                // Failure sets both values to null before returning false.
                device.Telemetry.Value = null;
                device.SystemTime.Value = null;
            }
            return telemResult.Success; 
        }

    }
}
