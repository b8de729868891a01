/*
 * Base exception for device driver errors, plus DeviceBusyException with an optional CooldownUntil
 * time that is set through an object initializer and stays null otherwise.
 */
using System;
using NorleRo.Types;

namespace IxdaVel.Communication.ErrorHandling
{
    public class DeviceDriverException : Exception
    {
        public DeviceDriverException(string message)
            : base(message)
        {

        }

        public DeviceDriverException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    // Device Exceptions

    public class DeviceBusyException : DeviceDriverException
    {
        public DateTime? CooldownUntil { get; init; }

        public DeviceBusyException(string message)
            : base(message)
        {
        }
    }
}
