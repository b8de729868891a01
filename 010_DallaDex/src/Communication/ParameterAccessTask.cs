using DallaDex.Processing;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{
    /// <summary>
    /// Reads telemetry and selected parameters from a device, each read as its own device access
    /// task.
    /// </summary>
    public class ParameterAccessTask : DeviceAccessControl
    {
        private ParameterReadAccess readAccess = new ();

        public ICompletable<DeviceTelemetry> GetTelemetry(IDeviceIdentifier identifier)
        => StartTask(identifier, readAccess.DeviceTelemetry(), $"Read Telemetry from {identifier.FriendlyName()}", nameof(GetTelemetry));

        public ICompletable<DeviceParameterList> ReadParameter(IDeviceIdentifier identifier, ParameterDeviceRequest request)
        => StartTask(identifier, readParameter(request), $"Read {request.Name} from {identifier.FriendlyName()}", nameof(ReadParameter));

        /// <summary>
        /// The reply is tagged with the device that answered.
        /// </summary>
        private DeviceAccessFunction<DeviceParameterList> readParameter(ParameterDeviceRequest request)
        => new (async access =>
        {
            var result = await readAccess.Read(request)(access);
            if (result.Failed) return result.Exception;
            return new DeviceParameterList(access.Device, result.Value);
        });
    }
}
