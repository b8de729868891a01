/*
 * Builds 7-byte RF command frames with the command code in byte 0 and arguments after it.
 * RFProtcols sends these frames, and for writes it first edits bytes 3–5.
 */
using IxdaVel.Configuration.Commands;
using IxdaVel.Types;
using SelreTra.Protocol.Types;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    public class RFCommands
    {
        /// <summary>
        /// Narrows the command enum to the single byte written at offset 0.
        /// </summary>
        private byte getCommand(FTDICommand cmd) => (byte)cmd;

        /// <summary>
        /// Arguments are placed from byte 1 onward, so within the 7-byte frame only up to six
        /// argument bytes fit after the code.
        /// </summary>
        public ByteArray DeviceCommand(byte[] arguments)
        {
            return new CommandArray(7)
                .Set(0, 1, getCommand(FTDICommand.DeviceCmd))
                .Set(1, arguments.Length, arguments);
        }

        /// <summary>
        /// Bytes 1–4 carry the sector number and bytes 5–6 the data type.
        /// </summary>
        public ByteArray ReadData(VASDataType dataType, int sector)
        {
            return new CommandArray(7)
                .Set(0, 1, getCommand(FTDICommand.ReadData))
                .Set(1, 4, sector)
                .Set(5, 2, dataType);
        }

        /// <summary>
        /// ScheduleRequests picks the two-byte config type from the schedule type and the user
        /// flag; it fills bytes 1–2.
        /// </summary>
        public ByteArray ReadSchedule(VASScheduleType scheduleType, bool IsUser) => new CommandArray(7)
            .Set(0, 1, getCommand(FTDICommand.ReadConfig))
            .Set(1, 2, ScheduleRequests.GetConfigType(scheduleType, IsUser));

        public ByteArray WriteSchedule(VASScheduleType scheduleType, bool IsUser) => new CommandArray(7)
            .Set(0, 1, getCommand(FTDICommand.WriteConfig))
            .Set(1, 2, ScheduleRequests.GetConfigType(scheduleType, IsUser));

        /// <summary>
        /// Only the count of requested parameters goes into bytes 5–6; RFProtcols.ReadParameter
        /// sends the parameter bytes afterwards as a CRC-checked block.
        /// </summary>
        public ByteArray ReadParameter(byte[] RequestedParameters) => new CommandArray(7)
            .Set(0, 1, getCommand(FTDICommand.ReadConfig))
            .Set(1, 2, ConfigType.FactUser_Params)
            .Set(5, 2, RequestedParameters.Length);

        /// <summary>
        /// Only the code is set here; RFProtcols.WriteParameter patches bytes 3–5 with the packet
        /// number, last packet index and batch length.
        /// </summary>
        public ByteArray WriteConfig() => new CommandArray(7)
            .Set(0, 1, getCommand(FTDICommand.WriteConfig));

        public ByteArray WriteFirmware(int pageNumber) => new CommandArray(7)
            .Set(0, 1, getCommand(FTDICommand.WriteFirmware))
            .Set(1, 2, pageNumber);

        /// <summary>
        /// The device type is masked to its low byte before filling bytes 5–6, so 0x1234 is sent as
        /// 0x34.
        /// </summary>
        public ByteArray EreaseFirmware(IDeviceIdentifier identifier)
        {
            return new CommandArray(7)
                .Set(0, 1, getCommand(FTDICommand.EreaseFirmware))
                .Set(1, 4, identifier.DeviceID)
                .Set(5, 2, (int)identifier.DeviceType & 0xFF);
        }
    }
}
