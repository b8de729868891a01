/*
 * An ArgumentException that also carries the identifier of the device it concerns.
 */
using System;
using NorleRo.Types;

namespace RTA.HardwareComm
{
    public class UnallowedDeviceException : ArgumentException
    {
        public IDeviceIdentifier Device { get; }

        public UnallowedDeviceException(IDeviceIdentifier device, string message) : base(message) => Device = device;
    }
}
