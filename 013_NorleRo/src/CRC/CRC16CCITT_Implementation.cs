/*
 * Computes a 16-bit CRC bit by bit from a configurable start value and polynomial. Each byte is
 * XORed into the register's high half, and then eight shift-and-XOR rounds run.
 */
using System.Collections.Generic;
using NorleRo.Classes;

namespace NorleRo.CRC
{
    public class CRC16CCITT_Implementation
    {
        short initialValue;
        short polynom;

        public CRC16CCITT_Implementation( short initialValue, short polynomial)
        {
            this.initialValue = initialValue; polynom = polynomial;
        }
        /// <summary>
        /// Example with initialValue 0, polynomial 0x1021 and the single byte 0x01: the register
        /// becomes 0x0100, and seven rounds shift it to 0x8000. The eighth round sees bit 15 set,
        /// shifts to 0 and XORs in 0x1021. Empty input returns initialValue.
        /// </summary>
        public short calculateCRC( IEnumerable<byte> input )
        {
            // The register starts from initialValue.
            int crc = (ushort)initialValue;
            foreach( byte b in input )
            {
                crc ^= b << 8;
                for( int i = 0; i < 8; i++ )
                {
                    // Bit 15 is read before the shift because the shift and the mask discard it.
                    var mostSignificantBit = (crc & 0x8000) > 0;
                    CRCshiftLeft( ref crc );

                    if( mostSignificantBit )
                        crc ^= polynom;
                }
            }
            return (short)crc;
        }
        void CRCshiftLeft( ref int crc )
        {
            crc = crc << 1;
            crc = crc & 0xFFFF;
        }
        
        
    }
}
