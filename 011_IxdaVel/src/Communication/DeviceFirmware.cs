using NorleRo.Classes;
namespace IxdaVel.Communication
{
    public class DeviceFirmware
    {
        /// <summary>
        /// CRC stays zero unless given to the constructor or assigned by a subclass.
        /// </summary>
        public short CRC { get; protected set; }
        public ByteArray Payload { get; protected set; } = Array.Empty<byte>();
        public DeviceFirmware(byte[] payload)
        {
            Payload = payload;
        }
        public DeviceFirmware(byte[] payload, short crc) : this(payload)
        {
            CRC = crc;
        }
    }
}
