using MoreLinq;
using NorleRo.Classes;

using static NorleRo.Classes.ToByteArraySerializers;
using static NorleRo.Classes.FromByteArrayDeserializers;

namespace IxdaVel.Types.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    internal class BytePositionAttribute : Attribute
    {
        public int startByte { get; protected set; }

        public int byteCount { get; protected set; }

        public Endian endian { get; protected set; }

        protected void copyValues(BytePositionAttribute other)
        {
            this.startByte = other.startByte;
            this.byteCount = other.byteCount;
            this.endian = other.endian;
        }

        /// <summary>
        /// Giving the MS byte before the LS byte means little endian; for example (3,0) covers
        /// bytes 0 to 3, a count of 4. Giving them the other way round means big endian.
        /// </summary>
        public BytePositionAttribute(int LSByte, int MSByte)
        {
            //if the location is negative (i.e from the end of the array) it must be big endian
            if (LSByte < 0)
                if (MSByte < 0)
                {
                    endian = Endian.Big;
                    this.startByte = LSByte;
                    // With negative positions counted from the end, (-4,-1) starts 4 bytes from
                    // the end and covers 4-1+1 = 4 bytes. A negative LS byte with a non-negative
                    // MS byte is rejected.
                    this.byteCount = -LSByte -(-MSByte) + 1;
                }
                else
                    throw new NotSupportedException();
            else
                if (LSByte < MSByte)
            {
                endian = Endian.Big;
                this.startByte = LSByte;
                this.byteCount = MSByte - LSByte + 1;
            }
            else
            {
                endian = Endian.Little;
                this.startByte = MSByte;
                this.byteCount = LSByte - MSByte + 1;
            }
        }
        /// <summary>
        /// used for attributes with an offset.
        /// Example: protocol fields start on byte 2.
        /// </summary>
        /// <param name="LSByte">byte in array</param>
        /// <param name="offset">offset for protocol start</param>
        public BytePositionAttribute(int LSByte, int MSByte, int offset)
            : this(LSByte + offset, MSByte + offset)
        { }

        public BytePositionAttribute(int SingleBytePosition)
        {
            this.startByte = SingleBytePosition;
            this.byteCount = 1;
            this.endian = Endian.Big;
        }

        public ByteArray getSlice(ByteArray input)
        {
            ByteArray result = new ByteArray();
            // A negative start is taken from the end of the array; for example, -4 on a 10-byte
            // input starts at index 6.
            if (startByte < 0)
                result = input.Slice(input.Length + startByte, byteCount).ToArray();
            else if (byteCount < 0)
                result = input.Slice(startByte, input.Length - startByte + byteCount + 1).ToArray();
            else
            {
                // Input that is too short gives an empty array, not an exception.
                if (input.Length < startByte + byteCount)
                    return result; //empty byte array
                result = input.Slice(startByte, byteCount).ToArray();
            }
            result.Endian = endian;
            return result;
        }
    }
    /// <summary>
    /// Marks a given byte array slice as one large field.
    /// Strongly recommended to only be usd once, since the remainder of the slice is recorded in one field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    sealed class DynamicLengthAttribute : BytePositionAttribute
    {
        /// <summary>
        /// The base is called with (0,0) only to get a valid object; every field is then
        /// overwritten. The count of -1 tells getSlice to read to the end.
        /// </summary>
        public DynamicLengthAttribute(int StartByte, Endian endian=Endian.Big) : base(0,0)
        {
            this.startByte = StartByte;
            this.byteCount = -1;
            this.endian = endian;
        }
    }
    /// <summary>
    /// Marks a specific count as field
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    sealed class CountPostionAttribute : BytePositionAttribute
    {
        public CountPostionAttribute(int StartByte,int Count) : base(0, 0)
        {
            this.startByte = StartByte;
            this.byteCount = Count;
            this.endian =endian;
        }
    }
}
