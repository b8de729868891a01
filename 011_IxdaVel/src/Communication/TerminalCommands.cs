/*
 * Builds fixed-size command frames for a terminal's firmware and bootloader. Each method fills a
 * CommandArray of CMDSIZE or one byte more with a command byte, then sizes, IDs or flags at fixed
 * offsets. Firmware uses its raw command codes; Bootloader merges them with the inherited DID.
 */
using NorleRo.Classes;

using static NorleRo.EnumHelpers.Enums;

#nullable disable
namespace IxdaVel.Communication
{
    public class TerminalCommands
    {

        public class Firmware : DeviceDID
        {

            /****************************/
            //    NEW CONFIG COMMANDS
            /****************************/

            private int CMDSIZE = 11; //1 command + 4 Size + 1 Version + 4 DeviceId + 1 Config Type  
            private enum _commands : byte
            {
                ReadConfig = 0x00,
                WriteConfig = 0x01,

                // HH - FW CMD's
                DropoffList = 0x80,
                AddDevice = 0x82,
                RemoveDevice = 0x83
            }
            /// <summary>
            /// Frame: byte 0 is 0x80, bytes 9–10 the device type; a null type writes the enum's
            /// default value.
            /// </summary>
            public virtual ByteArray GetDeviceList(NorleRo.Types.DRANOVEXDeviceType? type)
            {
                return new CommandArray(CMDSIZE)
                    .Set(0, 1, DIDCommand(_commands.DropoffList))
                    .Set(9, 2, type.GetValueOrDefault());//9
            }

            public virtual ByteArray ReadParameter(byte[] RequestedParameters)
            {
                return parameterCommand(_commands.ReadConfig, RequestedParameters);
            }
            public virtual ByteArray WriteParameter(byte[] RequestedParameters)
            {
                return parameterCommand(_commands.WriteConfig, RequestedParameters);
            }

            public virtual ByteArray AddCollar(uint deviceID, CollarVersion version)
            {

                // Twelve bytes, one past CMDSIZE, so the version fits at byte 11 after the
                // four-byte ID at bytes 1–4.
                return new CommandArray(CMDSIZE + 1)
                    .Set(0, 1, DIDCommand(_commands.AddDevice))
                    .Set(1, 4, deviceID)//1
                    .Set(11, 1, version);
            }
            public virtual ByteArray RemoveCollar(uint deviceID)
            {
                return new CommandArray(CMDSIZE + 1)
                    .Set(0, 1, DIDCommand(_commands.RemoveDevice))
                    .Set(1, 4, deviceID);//1
            }
            /// <summary>
            /// Shared by ReadParameter and WriteParameter: only the array's length goes into bytes
            /// 5–8, so a null array throws.
            /// </summary>
            private ByteArray parameterCommand(_commands cmd, byte[] RequestedParameters)
            {
                return new CommandArray(CMDSIZE)
                    .Set(0, 1, DIDCommand(cmd))
                    .Set(5, 4, RequestedParameters.Length);
            }


            /// <summary>
            /// Uses GetValue(cmd) alone, skipping the nibble merge, so DID has no effect on
            /// Firmware frames.
            /// </summary>
            protected override byte DIDCommand<TEnum>(TEnum cmd)
            {
                return (byte)GetValue(cmd);
            }
        }
        public class Bootloader : DeviceDID
        {

            /// <summary>
            /// WriteFW and EreaseFW both equal 14, giving the same command byte; the flag at byte 5
            /// (3 erase, 2 write, 1 read) differs.
            /// </summary>
            private enum _commands
            {
                ReadConfig = 0x0B,
                WriteFW = 14,

                EreaseFW = 14
            }
            private int CMDSIZE = 7;
            /// <summary>
            /// Uses the base DIDCommand: with DID 0x60, ReadConfig 0x0B gives 0x6B; bytes 1–4 hold
            /// the count.
            /// </summary>
            public ByteArray ReadParameter(byte[] RequestedParameters)
            {
                return new CommandArray(CMDSIZE)
                    .Command(DIDCommand(_commands.ReadConfig))
                    .Set(1, 4, RequestedParameters.Length)
                    .Set(5, 1, 1);
            }
            public ByteArray EreaseFirmware()
            {
                return new CommandArray(CMDSIZE)
                    .Command(DIDCommand(_commands.WriteFW))
                    .Set(5, 1, 3);
            }
            public ByteArray WriteFirmware(Int16 crc)
            {
                return new CommandArray(CMDSIZE)
                    .Command(DIDCommand(_commands.WriteFW))
                    .Set(1, 2, crc)
                    .Set(5, 1, 2);
            }
            /// <summary>
            /// Total count in bytes 1–2 and page number in bytes 5–6, where other methods put a
            /// one-byte flag.
            /// </summary>
            public ByteArray FWPageHeader(int pageNo, int totalCount)
            {
                return new CommandArray(CMDSIZE)
                    .Command(DIDCommand(_commands.WriteFW))
                    .Set(1, 2, totalCount)
                    .Set(5, 2, pageNo);
            }

        }
        /// <summary>
        /// Written as byte 11 of AddCollar frames.
        /// </summary>
        public enum CollarVersion
        {
            GPSPlusX = 0x00,
            Vertex = 1
        }
    }
}
