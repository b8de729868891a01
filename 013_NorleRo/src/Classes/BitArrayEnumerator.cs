/*
 * Reads unsigned integers of any bit width from a byte array, most significant bit first, across
 * byte boundaries. currentByte holds only the unread low bits of the byte at byteIndex, and
 * bitRemainder counts them. Take returns the top bits it needs, masks them away, and moves to the
 * next byte through Next once the current byte is used up. Call CanTake first, because Take on a
 * finished enumerator returns 0, which looks like a real zero.
 */
using Debug = System.Diagnostics.Debug;
namespace NorleRo.Classes;

public class BitArrayEnumerator
{
    int byteIndex;
    /// <summary>
    /// Unread bits left in currentByte, from 8 down to 1; it is reset to 8 only when a further byte
    /// exists.
    /// </summary>
    int bitRemainder = 8;
    byte currentByte;
    readonly byte[] array;

    public bool Finished {get; private set;}

    private bool Fits(int bitCount)
    {
        if (Finished || array.Length == 0)
            return false;

        if (bitCount <= bitRemainder)
            return true;

        var remainder = bitCount - bitRemainder;
        var requiredBytes = (remainder / 8) + (remainder % 8 != 0 ? 1: 0);

        // Needs ceil(extra bits / 8) more bytes after byteIndex. Example: length 2, byteIndex 0, 8
        // bits left and 12 requested leave 4 extra bits, so one more byte is needed, and 0 + 1 < 2
        // fits.
        return (byteIndex + requiredBytes) < array.Length;
    }

    private bool Next()
    {
        if(++byteIndex  >= array.Length)
            Finished = true;
        else
            currentByte = array[byteIndex];
            
        return !Finished;
    }

    public BitArrayEnumerator(byte[] array)
    {
        this.array = array;
        if (array.Length == 0)
        {
            Finished = true;
            return;
        }
        currentByte = array[0];
    }

    private string printCurrentBits(int value) => printCurrentBits((byte)value);
    private string printCurrentBits() => printCurrentBits(currentByte);
    /// <summary>
    /// Renders the low bitRemainder bits of a byte as binary text, most significant first.
    /// </summary>
    private string printCurrentBits(byte current)
    {
        var result = new List<string>();

        var byteValue = current;
        for (var i = 0; i < bitRemainder; i++)
        {
            var flag       = (byteValue & 1) == 1;
            var bitValue   = flag ? "1" : "0";

            result.Insert(0, bitValue);
            byteValue >>= 1;
        }
        return string.Join("", result);
    }

    public bool CanTake(int bitcount) => Fits(bitcount);

    public int Take(int bitcount)
    {
        if (Finished)
            return 0;

        if (bitRemainder > bitcount)
        {
            var rightOffset = (bitRemainder - bitcount);
            var result = currentByte >> rightOffset;

            var leftOffset = 8 - rightOffset;

            // The byte shift truncates, so left then right clears the returned bits. Example:
            // 0b10110100 taking 3 returns 0b101, and the byte becomes 0b00010100.
            currentByte <<= leftOffset;
            currentByte >>= leftOffset;

            bitRemainder -= bitcount;
            return result;
        }
        else if (bitRemainder == bitcount)
        {
            var result = currentByte;
            if (Next())
            {
                bitRemainder = 8;
                return result;
            }
            else
            {
                Finished = true;
                return result;
            }
        }
        else
        {
            // Takes what is left of this byte, shifts it up, then reads the rest recursively.
            // Example: 12 bits from 0xAB, 0xCD give 0xAB0 | 0xC = 0xABC.
            var remainder = bitcount - bitRemainder;
            var val = Take(bitRemainder) << remainder;
            var rem = Take(remainder);
            return val | rem;
        }
    }
}
