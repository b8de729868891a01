/*
 * Exposes a fixed 32-byte connection token page as typed values. ConnectTokenField declares each
 * field's byte width and endianness. ConnectToken reads those fields through pageField and
 * packages the test address and value as a four-byte MemoryValue.
 */
using LanmeDex.Data;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DallaDex.DataAccess
{
    public class ConnectToken : DRANOVEXData<ConnectTokenField>, IBufferLimits
    {
        public int ProtocolVersion { get => pageField.ProtocolVersion; }
        public ushort InBufferSize => pageField.InBufferSize;
        public ushort OutBufferSize => pageField.OutBufferSize;
        public int LogBufferSize => pageField.LogBufferSize;


        /// <summary>
        /// A new MemoryValue is built on each read, with Count fixed at 4, so editing the returned
        /// object does not change the address or count held in pageField.
        /// </summary>
        public MemoryValue TestField => new MemoryValue
        {
            Address = pageField.TestFieldAddress,
            Value = pageField.TestFieldValue,
            Count = 4,
        };
    }

    [PageSizeAttribute(32)]
    public sealed class ConnectTokenField : ByteField
    {
        [ByteCount(1, Endian.Little)] public byte ProtocolVersion;
        [ByteCount(2, Endian.Big)] public ushort InBufferSize;
        [ByteCount(2, Endian.Big)] public ushort OutBufferSize;
        [ByteCount(4, Endian.Big)] public int LogBufferSize;
        [ByteCount(4, Endian.Big)] public int TestFieldAddress;
        [ByteCount(4, Endian.Big)] public ByteArray TestFieldValue;
    }
}
