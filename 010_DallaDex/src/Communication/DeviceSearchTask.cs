/*
 * Starts a search task that resolves to the device held by the access for an identifier. It fails
 * with a ConnectCommException when no device is present. The type-only overload searches with an
 * identifier numbered 0 on the WLANStick comm type. CircuitBreakerException wraps an inner
 * exception under the fixed message "Fatal Exception".
 */
using System;
using System.Reflection.PortableExecutable;
using System.Security.Cryptography;
using System.Threading.Tasks;
using DallaDex.Processing;
using IxdaVel.API;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public class CircuitBreakerException : Exception
    {
        public CircuitBreakerException(Exception innerException):base("Fatal Exception", innerException) { }
    }
    public class DeviceSearchTask : DeviceAccessControl
    {
        public virtual ICompletable<DRANOVEXDevice?> SearchDevice(IDeviceIdentifier identifier)
        {
            var access = new DeviceAccessFunction<DRANOVEXDevice?>(async access =>
            {
                // Task.Delay(0) lets the lambda be async. The result depends only on whether
                // access.Device is already set.
                await Task.Delay(0);
                var device=access.Device;
                if (device is not null)  return device;
                // The exception is returned as the failure value rather than thrown.
                return new ConnectCommException(identifier, $"{identifier} has not been identified");
            });
            return StartTask(identifier, access, $"Search {identifier.FriendlySearchName(true)}", nameof(SearchDevice));
        }

        public ICompletable<DRANOVEXDevice?> SearchDevice(DRANOVEXDeviceType type)
        {
            var id = new DeviceIdentifier(0, type, NorleRo.Types.CommType.WLANStick);
            return SearchDevice(id);
        }
    }
}
