/*
 * Pairs an SD card size, shown in kilobytes, with the time it was recorded, and prints the
 * timestamp followed by the size with thousands separators.
 */
using NorleRo.Interfaces;
using NorleRo.Types;

namespace LanmeDex.DataTypes
{
    public class SDCardSize : IHasTimestamp, IHasValue<uint> {
        public System.DateTime TimeStamp { get; }
        public uint Value { get; }

        public SDCardSize(System.DateTime timeStamp, uint CardSize)
        {
            TimeStamp = timeStamp;
            Value = CardSize;
        }
        public override string ToString() {
            // The hh specifier is the 12-hour clock and no AM/PM marker is printed, so 09:00 and
            // 21:00 both show as 09.
            return $"{TimeStamp:yyyy.MM.dd, hh:mm:ss}, {NorleRo.Formatters.Friendly.ThousandSeperator(Value)} kByte";
        }
    }
}
