/*
 * Describes the byte layouts of bootloader commands. The first byte combines a device DID with a
 * subsystem code (0x0E firmware, 0x0B bootloader) by bitwise OR, and byte 5 selects the operation
 * inside that subsystem. Firmware and Bootloader fix the subsystem, and their nested classes add
 * operation-specific fields at other positions. SendPage is the exception: it derives straight
 * from ByteField, sets the firmware code in byte 0 itself, and has no operation byte.
 */
using NorleRo.Attributes;
using NorleRo.Classes;
using LanmeDex.Types.Attributes;

namespace IxdaVel.Communication.Protocols;




[Comment("Used by Terminal and Release Transmitter Bootloader")]
public class TerminalBootloaderCommandsB : ICommandDefintion
{
    /// <summary>
    /// The OR only keeps both parts distinct when the DID leaves these code bits clear; with a DID
    /// of 0x10, Firmware gives 0x1E.
    /// </summary>
    [Comment("Needs to be ORed with Device DID")]
    public enum Command:byte
    {
        Firmware = 0x0E,
        Bootloader = 0x0B,
    }

    /// <summary>
    /// Only positions 0 and 5 of the seven bytes are set here; subclasses fill the others.
    /// </summary>
    [Comment("Base structure of a bootloader command. Targets either Firmware Subsystem or Bootloader Subsystem \r\nwith a more specific command parameter at position 5")]
    [FieldSizeAttribute(7)]
    public class HostCommand : ByteField
    {
        [BytePositionAttribute(0)]
        public byte host_command;

        [BytePositionAttribute(5)]
        public byte command_type;


        public HostCommand(Command type, TerminalDID DeviceDID, byte commandType)
        {
            host_command = (byte)((byte)DeviceDID | (byte)type);
            command_type = commandType;
        }
    }


    public class Firmware : TerminalBootloaderCommandsB.HostCommand
    {
        public enum Type
        {
            ReadFirmware = 0x1,
            WriteFirwmare = 0x02,
            EraseFirmware = 0x03,
        }


        /// <summary>
        /// The total page count and the current page number fill the positions that would otherwise
        /// hold operation parameters.
        /// </summary>
        [Comment("Send a single FW Page, only accepted after a write FW Command")]
        public class SendPage : ByteField
        {
            [BytePositionAttribute(0)]
            public byte host_command;

            [BytePositionAttribute(1, 2)]
            public short totalPageCount;

            [BytePositionAttribute(5, 2)]
            public short current_position;


            public SendPage(TerminalDID DeviceDID, short totalPages, short currentPageNo)
            {
                host_command = (byte)((byte)DeviceDID | (byte)Command.Firmware);
                totalPageCount = totalPages;
                current_position = currentPageNo;
            }
        }


        /// <summary>
        /// The two private fields are never assigned; they only reserve positions 1–4 and 6 around
        /// the operation byte at 5.
        /// </summary>
        [Comment("Erases Firmware")]
        public class Erase : TerminalBootloaderCommandsB.Firmware
        {

            [BytePositionAttribute(1, 4)]
            private ByteArray _zero;

            [BytePositionAttribute(6)]
            private byte __zero;

            public Erase(TerminalDID DeviceDID)
                : base(Type.EraseFirmware, DeviceDID)
            {

            }
        }

        /// <summary>
        /// The CRC occupies the positions starting at 1, and the operation byte at 5 is
        /// WriteFirwmare (0x02).
        /// </summary>
        [Comment("Only accepted after firmware has been erased, Expects a crc parameter of the whole fw image")]
        public class Write : TerminalBootloaderCommandsB.Firmware
        {
            [BytePositionAttribute(1, 2)]
            public short crc;

            public Write(TerminalDID DeviceDID, short crc)
                : base(Type.WriteFirwmare, DeviceDID)
            {
                this.crc = crc;
            }
        }

        /// <summary>
        /// Fixes the subsystem to Firmware and moves the operation type into byte 5.
        /// </summary>
        public Firmware(Type type, TerminalDID DeviceDID) : base(Command.Firmware, DeviceDID, (byte)type)
        {

        }
    }

    public class Bootloader : TerminalBootloaderCommandsB.HostCommand
    {
        public enum Type
        {
            GET_DEVICE_INFO = 0x1,
        }

        /// <summary>
        /// Issues GET_DEVICE_INFO; the constructor does not assign parameter_length.
        /// </summary>
        public class ReadConfig : TerminalBootloaderCommandsB.Bootloader
        {
            [BytePositionAttribute(1, 4)]
            public int parameter_length;

            public ReadConfig(TerminalDID DeviceDID) :base(DeviceDID,Type.GET_DEVICE_INFO)
            {

            }
        }

        /// <summary>
        /// Fixes the subsystem to Bootloader and puts the operation type into byte 5.
        /// </summary>
        public Bootloader(TerminalDID DeviceDID, Type type) : base(Command.Bootloader, DeviceDID, (byte)type)
        {

        }
    }


}
