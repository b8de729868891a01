using NorleRo.Parsers;
using ByteArray = NorleRo.Classes.ByteArray;

namespace LanmeDex.Parameters;

public static partial class SerializerFeatures
{
    /// <summary>
    /// Marks a serializer whose values carry a value coding (see HasFactor&lt;T&gt;).
    /// </summary>
    public interface HasFactor
    {
    }

    /// <summary>
    /// Marks a serializer whose values are range checked (see HasRange&lt;T&gt;).
    /// </summary>
    public interface HasRange
    {
    }

    /// <summary>
    /// Marks a serializer that parses user text into an intermediate value (see Intermediate&lt;T&gt;).
    /// </summary>
    public interface Intermediate
    {
    }

    /// <summary>
    /// A serializer that converts between the device bytes and values of T; it is its own Intermediate.
    /// </summary>
    public interface IntermediateSerializer<T> : IConvertable<ByteArray, T>, Stringify<T>
    {
        IConvertable<ByteArray, T> Intermediate { get; }
    }
}
