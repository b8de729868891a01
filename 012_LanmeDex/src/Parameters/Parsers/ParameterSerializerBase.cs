/*
 * Serializers for date and floating point parameters, each declaring a default 4-byte length, a
 * parser for the intermediate value and how that value is shown as text.
 */
using System;
using NorleRo.Classes;
using NorleRo.Parsers;
using NorleRo.Types;

namespace LanmeDex.Parameters.Parsers;

public abstract class ParameterDateSerializer : ConvertableSerializerBase<DateTime>
{
    public override Parser<DateTime> IntermediateParser  => BaseTypeParser.DateParser;

    /// <summary>
    /// Uses the current culture's short date pattern.
    /// </summary>
    public override string ToString(DateTime intermediate) => intermediate.ToShortDateString();

    public override int Length { get; internal set; } = 4; 
}



public class ParameterDecimalSerializer : ParameterSerializerBase<double>
{
    public override string Name => $"{this.Length} Byte Floating Point";

    public override Parser<double> IntermediateParser => BaseTypeParser.FloatParser;

    public sealed override Validation<double> ValueRangeCheck => Range.Validate;

    /// <summary>
    /// Three decimals with group separators, e.g. 1234.5 gives 1,234.500 under an English culture.
    /// </summary>
    public override string ToString(double intermediate) => intermediate.ToString("n3");

    public override int Length { get; internal set; } = 4;

    /// <summary>
    /// Always represents 32 bits in the byte array as this conforms to IEEE 754-1985 
    /// </summary>
    public override IConvertable<ByteArray, double> Intermediate { get; } = new ByteArrayDoubleConvertable();

    /// <summary>
    /// ValueRangeCheck is sealed and delegates here, so subclasses narrow validation by setting
    /// Range.
    /// </summary>
    public virtual ValRange<double> Range { get; internal set; } = new(double.MinValue, double.MaxValue);

}
