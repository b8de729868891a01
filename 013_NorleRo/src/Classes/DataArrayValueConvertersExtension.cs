using System.Collections.Generic;
using System.Linq;

namespace NorleRo.Classes
{
    public static class DataArrayValueConvertersExtension
    {
        /// <summary>
        /// Reads at most min(length, 4, array length) bytes and can sign-extend the result.
        /// </summary>
        public static int ToInt(this ByteArray value, int length, bool isSigned, Endian endian = Endian.Little)
        {
            var arr = value.Copy();
            // With Little on [0x01,0x02] the reversed copy gives 0x0102; with Big on an array
            // whose Endian is not Big there is no reversal and the result is 0x0201.
            if (endian == Endian.Little || value.Endian == Endian.Big)
                arr = (ByteArray)arr.Reverse().ToArray();


            var result = 0;
            var count = 0;
            for (int i = 0; i < 4; i++)
            {
                if (i >= arr.Length || i >= length)
                    break;
                result += (arr[i]) << (i * 8);
                count++;
            }
            // Fills the unread high bytes with ones when the top byte that was read has bit 7 set,
            // so [0xFF] with isSigned gives -1 instead of 255.
            if (isSigned && count > 0 && count < 4 && (arr[count - 1] & 0x80) != 0)
                result |= -1 << (count * 8);
            return result;
        }

        /// <summary>
        /// Writes min(length, 4) bytes. Little takes byte i from bits i*8 upward; Big writes the
        /// same low bytes top one first, so 0x01020304 with length 2 gives [0x03,0x04].
        /// </summary>
        public static ByteArray toDataArray(this int value, int length, bool isSigned, Endian endian = Endian.Little)
        {
            var arr = new ByteArray();

            for (int i = 0; i < 4; i++)
            {
                if (i >= length)
                    break;
                if (endian == Endian.Little)
                    arr[i] = (byte)((value >> (i * 8)) & 0xff);
                else arr[i] = (byte)((value >> ((System.Math.Min(length, 4) - 1 - i) * 8)) & 0xff);
            }
            return arr;
        }

        /// <summary>
        /// Reads with the Little order of ToInt and widens the int, so the result never has a
        /// fractional part.
        /// </summary>
        public static double ToDouble(this ByteArray self) => self.ToInt(Endian.Little);

        /// <summary>
        /// Reads like the overload above, but without a length limit or sign extension. With
        /// Little, [1,2,3,4,5] reverses to [5,4,3,2,1] and gives 0x02030405, so the first input
        /// byte is dropped.
        /// </summary>
        public static int ToInt(this ByteArray value, Endian endian = Endian.Little)
        {
            var arr = value.Copy();
            if (endian == Endian.Little || value.Endian == Endian.Big)
                arr = (ByteArray)arr.Reverse().ToArray();


            var result = 0;
            for (int i = 0; i < 4; i++)
            {
                if (i >= arr.Length)
                    break;
                // Each byte lands in its own 8 bits, so += acts like OR. A fourth byte of 0x80 or
                // more makes the result negative.
                result += (arr[i]) << (i * 8);
            }
            return result;
        }

        /// <summary>
        /// arr is a copy of value, so for Big the Length change to 2 does not touch the
        /// caller's array. Other byte orders read the first two bytes with index 0 as the low byte.
        /// </summary>
        public static short ToShort(this ByteArray value)
        {
            var arr = value.Copy();
            if (value.Endian == Endian.Big)
            {
                arr.Length = 2;
                arr = (ByteArray)arr.Reverse().ToArray();
            }


            short result = 0;
            for (int i = 0; i < 2; i++)
            {
                if (i >= arr.Length)
                    break;
                // The short cast wraps, so [0x34,0x12] gives 0x1234, and a high byte of 0x80 or
                // more gives a negative value.
                result += (short)((arr[i]) << (i * 8));
            }
            return result;
        }


        /// <summary>
        /// Takes the enum's int value and writes it with the Little order.
        /// </summary>
        public static ByteArray ToByteArray<TEnum>(this TEnum enumValue, int Length) where TEnum : System.Enum
        {
            var converted = System.Convert.ToInt32(enumValue);
            return converted.ToByteArray(Length, Endian.Little);
        }

        /// <summary>
        /// Writes min(Length, 4) bytes and writes none when Length is zero or below. With Big,
        /// 0x01020304 and Length 3 give [0x02,0x03,0x04].
        /// </summary>
        public static ByteArray ToByteArray(this int value, int Length, Endian endian = Endian.Little)
        {
            var arr = new ByteArray();

            for (int i = 0; i < 4; i++)
            {
                if (i >= Length)
                    break;
                if (endian == Endian.Little)
                    arr[i] = (byte)((value >> (i * 8)) & 0xff);
                else arr[i] = (byte)((value >> ((System.Math.Min(Length, 4) - 1 - i) * 8)) & 0xff);
            }
            return arr;
        }

        /// <summary>
        /// Always writes four bytes; Big puts the most significant byte first.
        /// </summary>
        public static ByteArray ToDataArray(this int value, Endian endian = Endian.Little)
        {
            var arr = new ByteArray();

            for (int i = 0; i < 4; i++)
            {
                if (endian == Endian.Little)
                    arr[i] = (byte)((value >> (i * 8)) & 0xff);
                else arr[i] = (byte)((value >> ((3 - i) * 8)) & 0xff);
            }
            return arr;
        }


        public static ByteArray ToByteArray(this uint value, Endian endian = Endian.Little)
        {
            var arr = new ByteArray();

            for (int i = 0; i < 4; i++)
            {
                if (endian == Endian.Little)
                    arr[i] = (byte)((value >> (i * 8)) & 0xff);
                else arr[i] = (byte)((value >> ((3 - i) * 8)) & 0xff);
            }
            return arr;
        }

        /// <summary>
        /// Shifting a negative short fills with sign bits, but the 0xff mask keeps each stored byte
        /// exact.
        /// </summary>
        public static ByteArray ToByteArray(this short value, Endian endian = Endian.Little)
        {
            var arr = new ByteArray();

            for (int i = 0; i < 2; i++)
            {
                if (endian == Endian.Little)
                    arr[i] = (byte)((value >> (i * 8)) & 0xff);
                else arr[i] = (byte)((value >> ((1 - i) * 8)) & 0xff);
            }
            return arr;
        }

        public static ByteArray toDataArray(this ushort value, Endian endian = Endian.Little)
        {
            var arr = new ByteArray();

            for (int i = 0; i < 2; i++)
            {
                if (endian == Endian.Little)
                    arr[i] = (byte)((value >> (i * 8)) & 0xff);
                else arr[i] = (byte)((value >> ((1 - i) * 8)) & 0xff);
            }
            return arr;
        }

        /// <summary>
        /// Copies the sequence into a byte array and converts it explicitly to ByteArray.
        /// </summary>
        public static ByteArray ToByteArray(this IEnumerable<byte> arr) => (ByteArray)arr.ToArray();
    }
}
