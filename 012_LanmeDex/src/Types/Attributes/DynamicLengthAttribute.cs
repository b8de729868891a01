/*
 * Marks a field whose byte count is not fixed: only the start byte and endian are given, and
 * ByteCount is set to -1.
 */
using System;

using NorleRo.Classes;


namespace LanmeDex.Types.Attributes
{
    [AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
    sealed class DynamicLengthAttribute : BytePositionAttribute
    {
        public DynamicLengthAttribute(Int32 StartByte, Endian endian = Endian.Little)
            :base(0,0)
        {
            this.StartByte = StartByte;
            this.ByteCount = -1;
            this.Endian = endian;
        }

    }
}
