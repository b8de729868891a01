/*
 * Declares the library's exception types. Most of them are plain message wrappers.
 * RuntimeException records where it was raised, and DeviceAccessException can carry the device
 * access that failed.
 */
using System.Data.Common;
using System.Runtime.CompilerServices;
using DallaDex.Processing;

namespace DallaDex.Exceptions;

public class InvalidFirmwareException : Exception { public InvalidFirmwareException(String message) : base(message) { } }
public class DeviceNotFoundException : Exception { public DeviceNotFoundException(String message) : base(message) { } }
public class ContentLibException : Exception { public ContentLibException() { } public ContentLibException(String message) : base(message) { } public ContentLibException(String message, Exception innerException) : base(message, innerException) { } }
public class SerializationException : Exception { public SerializationException() { } public SerializationException(String message) : base(message) { } public SerializationException(String message, Exception innerException) : base(message, innerException) { } }

/// <summary>
/// CallerMemberName fills the caller with the name of the member that builds the exception, so the
/// message reads "Exception thrown at Connect" for a call made from Connect.
/// </summary>
public class RuntimeException(Exception innerException, [CallerMemberName] String caller = "")
    : Exception($"Exception thrown at {caller}", innerException) { }

/// <summary>
/// Access is set only by the constructor that takes an IDeviceAccess. After the message-only
/// constructor it stays null, which is also true for every ResultProcessingException.
/// </summary>
public class DeviceAccessException : Exception
{
    public DeviceAccessException(string message) : base(message) { }
    public IDeviceAccess Access { get; }
    public DeviceAccessException(IDeviceAccess access, Exception innerExceptions) : base($"Error acccessing {access.Device}", innerExceptions)
    {
        Access = access;
    }
}
/// <summary>
/// Because it derives from DeviceAccessException, a catch for DeviceAccessException also catches
/// this type.
/// </summary>
public class ResultProcessingException(String message) : DeviceAccessException(message) { }
