/*
 * Adds CalculateCRC extensions that hand bytes to CRCAlgorithms.CRC16CCITT; the enumerable
 * overload first copies its sequence into an array.
 */
using System.Collections.Generic;
using System.Linq;
using NorleRo.Classes;

namespace NorleRo.CRC
{
    public static class CRCArrayExtensions
    {
        public static short CalculateCRC( this IEnumerable<byte> self ) => CRCAlgorithms.CRC16CCITT(self.ToArray());
        public static short CalculateCRC(this ByteArray self) => CRCAlgorithms.CRC16CCITT(self);

    }
}
