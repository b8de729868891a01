/*
 * Declares a 128-byte firmware header layout through attributes. It holds a 3-byte version, a
 * 4-byte address, a CRC placed by LastBytePosition(2), and 32-, 32- and 16-byte model, file type
 * and version attribute fields.
 */
using LanmeDex.Serialization;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;


namespace LanmeDex.FirmwareFiles
{

  
    public class DeserializedFirmwareHeader : IPageSerializable
    {
        [ByteCount(3)]
        public byte[] version;

        [ByteCount(4)]
        public int address;

        [LastBytePosition(2)]
        public int crc;
        public int ByteCount => 128;

        #region JalberioData
        [ByteCount(32)]
        public ByteArray model = new();

        [ByteCount(32)]
        public ByteArray fileType = new();

        [ByteCount(16)]
        public ByteArray versionAttributes = new();
        #endregion
    }
}
