using NorleRo.Classes;
using NorleRo.Parsers;
using NorleRo.Types;
using NorleRo.Formatters;
using LanmeDex.Serialization;
using static NorleRo.Parsers.BaseTypeParser;
using static NorleRo.Formatters.FriendlyFormatExtensions;

namespace LanmeDex.Parameters.Parsers;

/// <summary>
/// Value serializer for parameter values interpreted as a number.
/// </summary>
public class ParameterNumberSerializer : ParameterBaseTypeSerializer<int> {
	/// <summary>
	/// Reads as e.g. "Unsigned 2 Byte Number"; the text follows IsSigned and Length at the time it
	/// is read.
	/// </summary>
	public override string Name => IsSigned.ToString("Signed", "Unsigned") + $" {Length} Byte Number";
	public bool IsSigned { get; internal set; }

	public virtual ValRange<int> Range { get; set; }

	/// <summary>
	/// Tries to parse a string to an integer.
	/// </summary>
	public override ParseResult<int> Parse(string input) => IntParser(input);
	public override int Length {get;set;} = 4;
	/// <param name="isSigned">Whether or not the parameter value is treated as a signed integer.</param>
	/// <param name="length">Length in amount of bytes.</param>
	public ParameterNumberSerializer(bool isSinged, int length) {
		IsSigned = isSinged;
		Length = length; 
		IsSigned = isSinged;

		// Range is only filled when still null, so a default is picked from signedness and the
		// byte length set just above.
		Range ??= DefaultRangeCheck.Ranges.Get(isSinged, Length);
	}

	/// <summary>
	/// Unsigned values are printed through a uint cast, so an intermediate of -1 shows as
	/// 4294967295 rather than -1.
	/// </summary>
	public override string ToString(int intermediate) => IsSigned ? $"{intermediate}" : $"{(uint)intermediate}";

	/// <summary>
	/// Extracts an intermediate value from <paramref name="source"/> by interpreting it as an integer value.
	/// </summary>
	public override int Decode(ByteArray source) => Factor.Decode(source.ToInt(Endian));

	/// <remarks>Value is serialized as an integer or an unsigned integer depending on <see cref="IsSigned"/></remarks>
	public override ByteArray Encode(int target) {
		// The factor is applied before the bytes are written, mirroring Decode, so Encode then
		// Decode returns the same intermediate.
		target = Factor.Encode(target);
		// Only the low Length bytes are written, in the byte order Decode reads (little endian by
		// default); with Length 2 and unsigned, 300 becomes 0x2C 0x01.
		return IsSigned ? target.ToByteArray(Length, Endian) :  ((uint)target).ToByteArray(Length, Endian);
	}

}
