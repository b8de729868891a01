/*
 * Shifts a ByteArray left by a bit count and collects the bits pushed off the front into an int.
 * shiftLeft splits the count into whole bytes and leftover bits. shiftLeftBytewise drops the whole
 * bytes and seeds the out value with them, then shiftLeftBitwise moves the remaining bits inside
 * the shorter array and appends the bits leaving its first byte to that value.
 */
using System.Linq;

namespace NorleRo.Classes
{
    public static class DataArrayBitShifter
    {
        public static ByteArray shiftLeft(this ByteArray input, int shiftValue, out int value)
        {
            var result = input.Copy();
            var currentValue = 0;

            // Whole bytes and leftover bits take separate paths; a shift of 12 gives one byte and
            // four bits.
            var byteShiftValue = shiftValue / 8;
            var bitShiftValue = shiftValue % 8;

            if (byteShiftValue > 0)
                result = shiftLeftBytewise(byteShiftValue, result, out currentValue);
            if (bitShiftValue > 0)
            {
                result = shiftLeftBitwise(bitShiftValue, result, ref currentValue);
            }
            value = currentValue;
            return result;
        }



        /// <summary>
        /// Packs the first shiftValue bytes into value, earliest byte highest, then returns the
        /// array without them.
        /// </summary>
        private static ByteArray shiftLeftBytewise(int shiftValue, ByteArray array, out int value)
        {
            value = 0;
            for (int i = 0; i < shiftValue; i++)
            {
                // Stops early when the array is shorter than the shift; Skip then yields an empty
                // array.
                if (array.Length <= i)
                    break;
                value = (value << 8) | array[i];
            }
            return (ByteArray)array.Skip(shiftValue).ToArray();

        }

        /// <summary>
        /// Example with 4 bits on [0xCD,0xEF] and value 0xAB: value becomes 0xABC, the
        /// right-shifted list is [0x0E,0x00], the left-shifted list is [0xD0,0xF0], and OR-ing them
        /// gives [0xDE,0xF0], the same length as the input.
        /// </summary>
        private static ByteArray shiftLeftBitwise(int shiftValue, ByteArray array, ref int value)
        {
            if (array.Length <= 0)
                return array;

            var fst = array[0];
            var offsetShiftValue = (8 - shiftValue);
            value = (value << shiftValue) | (fst >> offsetShiftValue);

            // Builds a mask of the low shiftValue bits, for example 0x0F for 4.
            var and_key = 0;
            for (int i = 0; i < shiftValue; i++)
                and_key = (1 | (and_key << 1));


            var shiftedRightArray = new ByteArray();
            foreach (var elem in array.Skip(1))
                shiftedRightArray.Add((byte)((elem >> offsetShiftValue) & and_key));
            // The last byte has no following byte to borrow bits from, so a zero is appended and
            // both lists have equal length for Zip.
            shiftedRightArray.Add(0x00);

            var shiftedLeftArray = new ByteArray();
            foreach (var elem in array)
                shiftedLeftArray.Add((byte)(elem << shiftValue));

            return (ByteArray)shiftedRightArray
                .Zip(shiftedLeftArray)
                .Select((TupleAB, notUsed) => (byte)(TupleAB.Item1 | TupleAB.Item2))
                .ToArray();
        }
    }
}
