/*
 * Runs a CRCCheck delegate on the input and splits its tuple result into the returned success flag
 * and the tail out parameter.
 */
using NorleRo.Classes;

namespace NorleRo.CRC
{
    public static class CRCExtensions
    {
        public static bool CheckCRC( this CRCCheck self, ByteArray input, out ByteArray tail)
        {
            var (success, tmp) = self( input );
            tail = tmp;
            return success;
        }
    }
}
