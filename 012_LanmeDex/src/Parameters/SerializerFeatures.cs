/*
 * Groups small feature interfaces that parameter serializers implement to expose optional traits,
 * such as a unit, a length, a value coding, a range, a conversion from bytes, or custom
 * formatting. Each generic interface extends a non-generic one of the same name. Code can
 * therefore check for a feature without knowing the value type.
 */
using System.Diagnostics.CodeAnalysis;
using NorleRo.Parsers;
using NorleRo.Types;
using ByteArray = NorleRo.Classes.ByteArray;

namespace LanmeDex.Parameters;

public static partial class SerializerFeatures
{
    public interface HasUnit
    {
        string Unit { get; set; }
    }

    public interface HasLength
    {
        int Length { get; set; }
    }

    public interface HasFactor<T> : HasFactor
    {
        ValueCoding<T> Factor { get; set; } 
    }

    /// <summary>
    /// The IComparable constraint lets the range bounds be compared with values of T.
    /// </summary>
    public interface HasRange<T> : HasRange where T : IComparable<T>
    {
        ValRange<T> Range { get; set; }
    }

    public interface Intermediate<T> : Intermediate
    {
        /// <summary>
        /// This property has only a getter, so the byte conversion cannot be replaced through this
        /// interface. Parse builds a value from text instead.
        /// </summary>
        IConvertable<ByteArray, T> Intermediate { get; }
        ParseResult<T> Parse(string input);
    }

    [SuppressMessage("Design", "CA1040:Avoid empty interfaces", Justification = "part of library")]
    public interface Stringify<T>
    {
        string ToString(T value);
    }
}
