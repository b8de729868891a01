/*
 * Builds 7-byte bootloader command frames for the release transmitter through CommandArray. Each
 * frame starts from a command code and fills its fields by start position and width. Config reads
 * store the parameter count, firmware writes store the 16-bit image CRC, and page headers store a
 * page count at 1 and the page number at 5.
 */
using NorleRo.Classes;

namespace IxdaVel.Communication.Protocols
{
    internal class RTTBooloaderCommands
    {
        private int CMDSIZE = 7;
        private enum _commands : byte
        {
            ReadConfig = 0xDB,
            EreaseFW = 0xDE,
            WriteFW = 0xDE
        }
        /// <summary>
        /// Only the number of requested parameters goes into the frame, as a four-wide field at 1.
        /// ReleaseTransmitterProtocols sends the parameter bytes themselves after this frame.
        /// </summary>
        public ByteArray ReadParameter(byte[] RequestedParameters)
        {
            return new CommandArray(CMDSIZE)
                .Command(_commands.ReadConfig)
                .Set(1, 4, RequestedParameters.Length)
                .Set(5, 1, 1);
        }

        public ByteArray EreaseFirmware()
        {
            return new CommandArray(CMDSIZE)
                .Command(_commands.EreaseFW)
                .Set(5, 1, 3);
        }

        public ByteArray WriteFirmware(short crc)
        {
            return new CommandArray(CMDSIZE)
                .Command(_commands.WriteFW)
                .Set(1,2,crc)
                .Set(5, 1, 2);
        }

        /// <summary>
        /// Reuses the WriteFW code, but puts the count in the field at 1 where the CRC would go and
        /// the page number at 5.
        /// </summary>
        internal ByteArray FWPageHeader(int pageNo, int totalCount)
        {
            return new CommandArray(CMDSIZE)
                .Command(_commands.WriteFW)
                .Set(1, 2, totalCount)
                .Set(5, 2, pageNo);
        }
    }
}
