/*
 * Stores a floating value as a scaled integer. Decode reads the bytes as an int in Endian order
 * and applies Factor.Decode. Encode applies Factor.Encode and then rounds with Convert.ToInt32, so
 * 2.5 becomes 2. The text shows three decimals.
 */
using NorleRo.Classes;
using NorleRo.Parsers;
using NorleRo.Types;

namespace LanmeDex.Parameters.Parsers
{
    public class ParameterDoubleSerializer : ParameterBaseTypeSerializer<double>
    {
        public override string Name => $"{Length} Byte Floating Point";

        public override string ToString(double intermediate) => intermediate.ToString("n3");

        #region Intermediate
        public override double Decode(ByteArray source) => Factor.Decode(Convert.ToDouble(source.ToInt(Endian)));

        public override ByteArray Encode(double target) => Convert.ToInt32(Factor.Encode(target)).ToByteArray(Length, Endian);

        #endregion Intermediate

        public override ParseResult<double> Parse(string input) => BaseTypeParser.FloatParser(input);
    }
}
