/*
 * Exception types for device configuration failures. The data-configuration variants build their
 * message from a data type and a device instead of taking the message text as an argument.
 */
using System;
using System.Runtime.Serialization;

using IxdaVel.Types;


namespace LanmeDex.DeviceConfiguration;

public class DeviceConfigException : Exception
{
    public DeviceConfigException() { }
    public DeviceConfigException(string message) : base(message) { }
    public DeviceConfigException(string message, Exception innerException) : base(message, innerException) { }
    protected DeviceConfigException(SerializationInfo info, StreamingContext context) : base(info, context) { }
}

public class DataConfigException : DeviceConfigException
{
    protected string message = "";
    /// <summary>
    /// Message is read from this field, so derived constructors can rewrite it after the base
    /// constructor has run.
    /// </summary>
    public override string Message => message;

    public DataConfigException(VASDataType type, DRANOVEXDevice device)
    {
        this.message = $"{type} for {device} could not be configured.";
    }
}

public class EmptyDataConfigException : DataConfigException
{
    /// <summary>
    /// The base constructor first sets the generic text, and this constructor then replaces it, so
    /// only the missing-definition text remains.
    /// </summary>
    public override string Message => message;

    public EmptyDataConfigException(VASDataType type, DRANOVEXDevice device) : base(type, device)
    {
        this.message = $"No Definition found for {type}.";
    }
}

public class AmbigousDataConfigException : DataConfigException
{
    public AmbigousDataConfigException(VASDataType type, DRANOVEXDevice device) : base(type, device)
    {
        // The new sentence is appended directly after the base sentence, so both appear together
        // in the message.
        message += $"Mutliple Definitions for {type} found.";
    }
}
