/*
 * Reads a device's configuration for a backup as two parameter blocks, first the factory set from
 * ParameterList.Telemetry and then the user set from ParameterList.UserTelemetry. Each block is
 * read through HardwareDeviceAccess.Access under the trace name Configuration. The reads run one
 * after the other, and the first failure is returned without trying the second read.
 */
using DallaDex.Processing;
using DallaDex.FileIO;
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Communication.Protocols;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.DataAccess;

public class DeviceBackupAccess
{
    public class Read
    {
        /// <summary>
        /// Each access creates a new function around the same reader method.
        /// </summary>
        public DeviceAccessFunction<DeviceBackup.Configuration> Configuration
            => new(readConfiguration);

        async Task<Failable<DeviceBackup.Configuration>> readConfiguration(IDeviceAccess access)
        {
            var factory = await HardwareDeviceAccess.Access(access,
                                                            api => api.ReadParameter((HardwareIdentifier)access.Device,
                                                                                     ParameterList.Telemetry.Serialize()),
                                                            nameof(Configuration));

            if (factory.Failed)
            {
                return factory.Exception;
            }

            var user = await HardwareDeviceAccess.Access(access,
                                                         api => api.ReadParameter((HardwareIdentifier)access.Device,
                                                                                  ParameterList.UserTelemetry.Serialize()),
                                                         nameof(Configuration));

            if (user.Failed)
            {
                return user.Exception;
            }

            // Both results go into the configuration as raw byte arrays with no further parsing.
            return new DeviceBackup.Configuration
            {
                Factory = (byte[])factory.Value,
                User = (byte[])user.Value
            };
        }
    }
}
