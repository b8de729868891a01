/*
 * Exception types for driver errors. DriverConfigException derives from DriverException, but
 * DeviceCommunicationException derives straight from Exception, so a catch of DriverException does
 * not catch communication failures.
 */
using System.Runtime.Serialization;

namespace IxdaVel.Exceptions;

public class DriverException(string message) : Exception(message)
{

}

public class DeviceCommunicationException : Exception
{
    public DeviceCommunicationException()
    {
    }

    public DeviceCommunicationException(string? message) : base(message)
    {
    }

    public DeviceCommunicationException(string? message, Exception? innerException) : base(message, innerException)
    {
    }

    protected DeviceCommunicationException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
/// <summary>
/// DriverConfig is invalid.
/// </summary>
public class DriverConfigException(string message) : DriverException(message)
{

}
