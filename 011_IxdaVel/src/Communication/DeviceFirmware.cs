using NorleRo.Classes;
namespace IxdaVel.Communication
{
    public class DeviceFirmware
    {
        /// <summary>
        /// CRC is never set by the constructor; it stays zero unless a subclass assigns it.
        /// </summary>
        public short CRC { get; protected set; }
        public ByteArray Payload { get; protected set; } = Array.Empty<byte>();
        public DeviceFirmware(byte[] payload)
        {
            Payload = payload;
        }    
    }
}
