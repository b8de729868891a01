/*
 * Builds the seven-byte command frames sent to the stick. Each method starts a fresh
 * CommandArray(7) and fills fields by offset: byte 0 holds the command code, bytes 1 to 4 a device
 * ID or page number, and bytes 5 and 6 a type or a count. ReadParameter is handed to the
 * RFCommands instance. No other state is shared, so the methods can be called in any order.
 */
using IxdaVel.Configuration.Commands;
using IxdaVel.Types;
using SelreTra.Protocol.Types;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    public class BluetoothCommandArray
    {
        RFCommands rfCommands = new();
        /// <summary>
        /// Casts the command enum to the single byte written at offset 0.
        /// </summary>
        byte getCommand(FTDICommand cmd) => (byte)cmd;
        /// <summary>
        /// A property, yet it builds a new frame on every read.
        /// </summary>
        public ByteArray GetCollarList => new CommandArray(7).Set(0, 1, getCommand(FTDICommand.GetColList), Endian.Big);
        public ByteArray Connect(IDeviceIdentifier identifier)
        {
            // DeviceType is masked to its low byte and then written into a two-byte big-endian
            // field, so the high byte is always zero. For example, type 0x0105 is written as 00
            // 05.
            return new CommandArray(7).Set(0, 1, FTDICommand.ConnToCol)
                .Set(1, 4, identifier.DeviceID)
                .Set(5, 2, (int)identifier.DeviceType & 0xFF, Endian.Big);
        }
        public ByteArray Disconnect(IDeviceIdentifier identifier)
        {
            return new CommandArray(7).Set(0, 1, FTDICommand.DisconnFromCol);
        }
        public ByteArray ReadParameter(byte[] RequestedParameters)
        {
            return rfCommands.ReadParameter(RequestedParameters);   
        }
        public ByteArray ReadData(VASDataType dataType, int page, int amountPages)
        {
            return new CommandArray(7).Set(0, 1, FTDICommand.ReadData).Set(1, 4, page, Endian.Big)
                .Set(5, 2, dataType)
                .Set(7, 1, amountPages, Endian.Big);
        }

        public ByteArray ReadSchedule(VASScheduleType scheduleType,bool IsUser)
        {
            return new CommandArray(7).Set(0, 1, getCommand(FTDICommand.ReadConfig), Endian.Big)
                .Set(1, 2, ScheduleRequests.GetConfigType(scheduleType, IsUser), Endian.Big);
        }
        public ByteArray WriteSchedule(byte[] scheduleBytes, VASScheduleType scheduleType, bool IsUser)
        {
            return new CommandArray(7).Set(0, 1, getCommand(FTDICommand.WriteConfig), Endian.Big)
                .Set(1, 2, ScheduleRequests.GetConfigType(scheduleType, IsUser), Endian.Big)
                .Set(5, 2, scheduleBytes.Length, Endian.Big);
        }
        public ByteArray EraseFirmware(uint DeviceID,DRANOVEXDeviceType deviceType)
        {
            return new CommandArray(7).Set(0, 1, getCommand(FTDICommand.EreaseFirmware), Endian.Big).Set(1, 4, DeviceID).Set(5, 2, deviceType);
        }
        public ByteArray WriteFirmware(int pageNumber, int totalPages)
        {
            return new CommandArray(7).Set(0, 1, getCommand(FTDICommand.WriteFirmware), Endian.Big).Set(1, 2, pageNumber, Endian.Big)
                .Set(5, 2, totalPages, Endian.Big);
        }
    }
}
