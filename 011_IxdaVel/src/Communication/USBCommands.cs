/*
 * Builds the frames sent over USB: seven-byte headers for configuration, schedules, device and
 * firmware actions, and an eleven-byte one for data reads. Every method writes a command byte at
 * offset 0 and fills fixed fields after it. DID is 0xB0 and each command code already has 0xB in
 * its high nibble, so the base merge leaves codes unchanged, e.g. 0xB0 | 0x0C = 0xBC.
 */
using IxdaVel.Types;
using SelreTra.Protocol.Types;

using NorleRo.Classes;

using static NorleRo.EnumHelpers.Enums;
namespace IxdaVel.Communication
{
    public sealed class USBCommands : DeviceDID
    {
        public enum command : byte
        {
            ReadConfig = 0xB5,
            WriteConfig = 0xB6,
            ReadData = 0xBA,
            WriteData = 0xBB,
            DeviceCmd = 0xBC
        }
        public override byte DID { get; set; } = (byte)DeviceDID.USB;
        /// <summary>
        /// Arguments are copied in from byte 1 onward, taking arguments.Length bytes of the
        /// seven-byte frame.
        /// </summary>
        public ByteArray DeviceCommand(byte[] arguments)
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.DeviceCmd))

                .Set(1, arguments.Length, (ByteArray)arguments);
        }
        /// <summary>
        /// Bytes 1–2 carry the config type, bytes 5–6 the parameter count; ReadParameter uses the
        /// same layout.
        /// </summary>
        public ByteArray WriteParameter(byte[] ParameterList)
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.WriteConfig))
                .Set(1, 2, ConfigType.FactUser_Params)
                .Set(5, 2, ParameterList.Length);
        }

        /// <summary>
        /// Layout: bytes 1–4 start sector, 5–6 data type, 7–10 sector count.
        /// </summary>
        public ByteArray ReadData(VASDataType dataType, int startSector, int amountSectors)
        {

            return new CommandArray(11)
                .Set(0, 1, DIDCommand(command.ReadData))
                .Set(1, 4, startSector)
                .Set(5, 2, dataType)
                .Set(7, 4, amountSectors);
        }
        public ByteArray ReadParameter(byte[] RequestedParameters)
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.ReadConfig))
                .Set(1, 2, ConfigType.FactUser_Params)//config type
                .Set(5, 2, RequestedParameters.Length);
        }
        /// <summary>
        /// Config type depends on both schedule kind and user flag; no length field is written,
        /// unlike WriteSchedule.
        /// </summary>
        public ByteArray ReadSchedule(VASScheduleType scheduleType, bool IsUser)
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.ReadConfig))
                .Set(1, 2, ScheduleRequests.GetConfigType(scheduleType, IsUser));
        }
        public ByteArray WriteSchedule(byte[] scheduleBytes, VASScheduleType scheduleType, bool IsUser)
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.WriteConfig))
                .Set(1, 2, ScheduleRequests.GetConfigType(scheduleType, IsUser))
                .Set(5, 2, scheduleBytes.Length);
        }


        /// <summary>
        /// DeviceCmd actions share byte 1 = 1 and pick the action in byte 2: 1 connect, 3 erase, 4
        /// firmware write.
        /// </summary>
        public ByteArray ConnectBootloader()
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.DeviceCmd))
                .Set(1, 1, 1)
                .Set(2, 1, 1);
        }
        public ByteArray EreaseFirmware()
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.DeviceCmd))
                .Set(1, 1, 1)
                .Set(2, 1, 3);
        }
        public ByteArray InitFirmwareWrite()
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.DeviceCmd))
                .Set(1, 1, 1)
                .Set(2, 1, 4);
        }
        /// <summary>
        /// Same as InitFirmwareWrite plus the page number in bytes 5–6.
        /// </summary>
        public ByteArray WriteFirmwarePage(Int16 pageno)
        {
            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.DeviceCmd))
                .Set(1, 1, 1)
                .Set(2, 1, 4)
                .Set(5, 2, pageno);

        }
        /// <summary>
        /// Goes through WriteConfig with the BLEFirmware config type, not DeviceCmd; page in bytes
        /// 3–4, total in 5–6.
        /// </summary>
        public ByteArray WriteBLEFirware(int pageNo, int totalPages)
        {

            return new CommandArray(7)
                .Set(0, 1, DIDCommand(command.WriteConfig))
                .Set(1, 2, ConfigType.BLEFirmware)
                .Set(3, 2, pageNo)
                .Set(5, 2, totalPages);
        }
    }
}
