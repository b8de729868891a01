/*
 * Base exception for driver and protocol failures.
 */
using System;

namespace IxdaVel.ProtocolFramework;

public class DriverException : Exception
{
    public DriverException(string message) : base(message)
    {
    }

    public DriverException(string message, Exception innerException) : base(message, innerException)
    {
    }

    /// <summary>
    /// Takes its message from the inner exception; a null inner exception throws here.
    /// </summary>
    public DriverException(Exception innerException) : this(innerException.Message, innerException)
    {
    }
}
