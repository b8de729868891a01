/*
 * Describes value ranges. ValueRange is a base with no bounds that offers an Any instance and int
 * factory methods, and ValRange<TType> holds an inclusive min and max compared through the default
 * comparer. DefaultRangeCheck maps a signedness flag and a byte length to fixed integer ranges and
 * builds int validators from them.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace NorleRo.Types
{
    public class ValueRange
    {
        /// <summary>
        /// Any carries no bounds, and the protected constructor means only this class and its
        /// derived types can create such instances.
        /// </summary>
        public static ValueRange Any { get; } = new ValueRange();
        public static ValRange<int> Set(int min, int max) => new ValRange<int>(min, max);
        /// <summary>
        /// Max(10) yields the range 0 to 10.
        /// </summary>
        public static ValRange<int> Max(int max) => Set(0, max);
        protected ValueRange()
        {
        }
    }
    public class ValRange<TType> : ValueRange
    {
        public TType MinValue { get; set; }
        public TType MaxValue { get; set; }
        public ValRange(TType min, TType max) : base()
        {
            MinValue = min;
            MaxValue = max;
        }
        public override string ToString()
        {
            return $"between {MinValue} and {MaxValue}";
        }

        /// <summary>
        /// True when value lies between MinValue and MaxValue, both included.
        /// </summary>
        public bool InRange(TType value)
            => Comparer<TType>.Default.Compare(value, MinValue) >= 0 && Comparer<TType>.Default.Compare(value, MaxValue) <= 0;
    }
    public static class DefaultRangeCheck
    {
        public static class Ranges
        {
            public static IntValueRange Short { get; } = (-32768, 32767);
            public static IntValueRange UShort { get; } = ( 0, 65535);
            public static IntValueRange Byte { get; } = (0, 255);
            public static IntValueRange SByte { get; } = (-128, 127);
            public static IntValueRange Int { get; } = (int.MinValue, int.MaxValue);
            /// <summary>
            /// Any length other than 1 or 2, including 4, falls back to the full int range.
            /// </summary>
            public static IntValueRange Get(bool isSigned, int Length) => (isSigned, Length) switch
            {
                (true, 2) => Short,
                (true, 1) => SByte,
                (false, 2) => UShort,
                (false, 1) => Byte,
                _ => Int
            };
        }
        /// <summary>
        /// Unlike Get, unknown lengths fail here: Number(false, 3) gives "5 invalid value range"
        /// for the value 5, while length 4 accepts every value without a check.
        /// </summary>
        public static Validator<int> Number(bool isSigned, int Length) => new Validator<int>(value => isSigned switch { 
                true => Length switch
                {
                    1 => Ranges.SByte.Validate(value),
                    2 => Ranges.Short.Validate(value),
                    4 => true,
                    _ => $"{value} invalid value range"
                },
                false => Length switch
                {
                    1 => Ranges.Byte.Validate(value),
                    2 => Ranges.UShort.Validate(value),
                    4 => true,
                    _ => $"{value} invalid value range"
                }
            });
    }
}
