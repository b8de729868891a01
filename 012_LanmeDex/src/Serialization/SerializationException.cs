/*
 * Exception for serialization failures that can carry the raw bytes involved.
 */
using System;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Linq;

namespace LanmeDex.Serialization;
public class SerializationException : Exception
{
    public SerializationException(string message)
        : base(message)
    {
    }

    public SerializationException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    public IOptional<ByteArray> RawData { get; set; } = Optional<ByteArray>.Empty;

    public override string ToString()
    {
        // Without raw data, the text is the standard exception text; otherwise the bytes' own text
        // follows it in parentheses.
        if (!RawData.HasValue)
        {
            return base.ToString();
        }
        return $"{base.ToString()} ({RawData.Value})";
    }
}
