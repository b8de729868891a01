/*
 * Defines a two-level exception hierarchy for data serialization errors.
 * AttributeSerializationException derives from DataSerializationException, so a handler for the
 * base type also receives the derived one. Both expose the usual four Exception constructors,
 * which forward the message, inner exception or serialization info to the base.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Linq;
using NorleRo.Reflexion;


namespace LanmeDex.Models;

public class DataSerializationException : Exception
{
    public DataSerializationException() { }
    public DataSerializationException(string message) : base(message) { }
    public DataSerializationException(string message, Exception innerException) : base(message, innerException) { }
    protected DataSerializationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
}

/// <summary>
/// When both types are caught, catch this one first, since a DataSerializationException handler
/// placed earlier would take it.
/// </summary>
public class AttributeSerializationException : DataSerializationException
{
    public AttributeSerializationException() { }
    public AttributeSerializationException(string message) : base(message) { }
    public AttributeSerializationException(string message, Exception innerException) : base(message, innerException) { }
    protected AttributeSerializationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
}
