using System;
using System.Linq;

using NorleRo.Classes;

namespace LanmeDex.Types.Attributes

{
    /// <summary>
    /// Byte range of a field in a buffer. Endianness follows the argument order: LSByte above
    /// MSByte means MSB first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class BytePositionAttribute : Attribute
    {
        public Int32? StartByte { get; protected set; }
        public Int32 ByteCount  { get; protected set; }
        public BytePositionAttribute(Int32 SingleBytePosition) : this(SingleBytePosition, SingleBytePosition) { }
        public Endian   Endian    { get; protected set; } = Endian.lsb;

        public BytePositionAttribute(Int32 LSByte, Int32 MSByte)
        {
            if (LSByte == MSByte)
            {
                this.Endian = Endian.lsb;
                this.StartByte = LSByte;
                this.ByteCount = 1;
            }
            else if (LSByte <= MSByte)
            {
                this.Endian = Endian.lsb;
                this.StartByte = LSByte;
                // For example, (2, 5) gives StartByte 2 and four bytes, LSB first.
                this.ByteCount = MSByte - LSByte + 1;
            }
            else // LSB > MSB
            {
                this.Endian = Endian.msb;
                this.StartByte = MSByte;
                // For example, (5, 2) gives StartByte 2 and four bytes, MSB first.
                this.ByteCount = LSByte - MSByte + 1;
            }
        }

        public BytePositionAttribute(Int32 startbyte, Int32 byteCount, Endian endian)
        {
            this.StartByte = startbyte;
            this.ByteCount = byteCount;
            this.Endian = endian;
        }

        protected BytePositionAttribute() { }
    }

    // hack to create a trailing end starting from the MSB, counting according to the buffer length
    // positions have to be absolute in reference to the whole buffer, and not only to the object referenced
    // this class is for specific handling of these kind of attributes, not intended to be used by code where needed
    internal sealed class LastBytePositionAttribute : BytePositionAttribute
    {   
        /// <summary>
        /// Until the constructor runs, this maps any size to position 0.
        /// </summary>
        private Func<Int32, Int32> startByteFromLast = index => 0;
        
        public LastBytePositionAttribute(UInt32 LSByte, UInt32 MSByte)
        {
            this.Endian = (LSByte > MSByte) ? Endian.lsb : Endian.msb;
            startByteFromLast = (size) =>
            {
                UInt32 last = (LSByte > MSByte) ? LSByte : MSByte;
                var start = size - last;
                // A start that would fall before the buffer is clamped to 0.
                return (start > 0) ? (Int32)start : 0;
            };
            
            // The count is the plain difference with no +1, so (3, 1) gives 2 bytes, unlike the
            // base constructor, which gives 3.
            this.ByteCount = (Int32)Math.Abs((Int64)LSByte - MSByte);
            this.StartByte = null;
        }


        /// <summary>
        /// Turns the position counted from the end into an absolute position once the buffer length
        /// is known.
        /// </summary>
        public BytePositionAttribute AbsolutePosition(Int32 Datalength) => new BytePositionAttribute(startByteFromLast(Datalength), this.ByteCount, this.Endian);
    }
}
