/*
 * One-byte number serializer for enum values; the text form is the member name that Values gives
 * for the number.
 */
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Linq;
using NorleRo.Parsers;
using NorleRo.Types;

namespace LanmeDex.Parameters.Parsers
{
    public sealed class ParameterEnumSerializer : ParameterNumberSerializer
    {
        public EnumList Values { get; set; } = new EnumList();
        public override string Name => "Enum of " + Values.Name;

        public ParameterEnumSerializer(EnumList list) : base(isSinged: false, length: 1)
        {
            Values = list;
        }
        public override int Length { get; set; } = 1;
        public override string ToString(int intermediate) => Values.GetNameOfValue(intermediate);

        /// <summary>
        /// Names are tried before digits. A number is accepted only if Values includes it, so "7"
        /// fails unless 7 is a listed value, and the error text names the list.
        /// </summary>
        public override ParseResult<int> Parse(string input)
        {
            if (Values.TryGet(input, out var findResult))
                return findResult.Value;

            if (int.TryParse(input, out var number) && Values.IncludesValue(number))
                return number;

            return input + " not in " + Values.Name;
        }
    }
}
