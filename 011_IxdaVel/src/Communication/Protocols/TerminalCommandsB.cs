/*
 * Defines the byte layouts of commands sent to Terminal and Release Transmitter firmware. Each
 * layout derived from TerminalCommand has 11 bytes with the host command code in byte 0, and the
 * Uses attribute records which HostCommands codes a layout serves. CollarTransfer derives straight
 * from ByteField and places its own command byte. Hardware lists fields without byte positions.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Attributes;
using NorleRo.Classes;

namespace IxdaVel.Communication.Protocols;



[Comment("Used in the Terminal and Release Transmitter Firmware \r\nNote: Commands itself are 11 bytes long while the host needs to \r\n      send 12 Bytes where the last byte is the device DID (see implementation)")]
public class TerminalCommandsB : ICommandDefintion
{



    /// <summary>
    /// Configuration commands use codes 0x00/0x01; collar and device-list commands use codes from
    /// 0x80 up.
    /// </summary>
    public enum HostCommands
    {
        ReadConfig = 0x00,
        WriteConfig = 0x01,

        DeviceList = 0x80,
        GetCollarInfo = 0x81,
        AddCollar = 0x82,
        RemoveCollar = 0x83,
        ReadCollarData = 0x8A,
        WriteCollarData = 0x8B,
    }

    /// <summary>
    /// The constructor body stores nothing; it only lets a layout list its command codes as
    /// attribute arguments.
    /// </summary>
    public class Uses : EnumValueAttribute<HostCommands>
    {
        public Uses(params HostCommands[] values) { }
    }

    [FieldSizeAttribute(11)]
    public class TerminalCommand : ByteField
    {
        [BytePositionAttribute(0)]
        public byte host_command;
    }


    [Uses(HostCommands.ReadConfig, HostCommands.WriteConfig)]
    [Comment("Read/Write Parameter")]
    public class Parameter : TerminalCommand
    {
        /// <summary>
        /// Payload length for both reading and writing configuration.
        /// </summary>
        [BytePositionAttribute(5, 6)]
        public short length;
    }

    /// <summary>
    /// Adds no fields, so only the command byte is filled.
    /// </summary>
    [Uses(HostCommands.DeviceList)]
    [Comment("DeviceList")]
    public class DeviceList : TerminalCommand
    {
    }


    [Uses(HostCommands.AddCollar, HostCommands.RemoveCollar)]
    [Comment("Add or Remove collar, Terminals need to differentiate between \r\nGPSPlusX Collars (legacy) and standard Vertex collars (most common by a mile)\r\nas the data storage is different")]
    public class DeviceManagement : TerminalCommand
    {
        [BytePositionAttribute(1, 4)]
        public int collar_id;

        /// <summary>
        /// Values for collar_type, telling the terminal which storage format the collar uses.
        /// </summary>
        public enum LegacyVersion
        {
            GPSPlusX = 0x00,
            Vertex = 0x01,
        }

        /// <summary>
        /// Position 11 is the twelfth byte, one past the 11 bytes declared on TerminalCommand.
        /// </summary>
        [BytePositionAttribute(11)]
        public byte collar_type;


        
    }









    /// <summary>
    /// Addresses a range of storage sectors of one collar, selected by start sector, sector count
    /// and data type.
    /// </summary>
    [Comment("Add and Remove Collar Commands")]
    public class CollarTransfer : ByteField
    {
        [BytePositionAttribute(0)]
        public byte host_command;

        [BytePositionAttribute(1, 4)]
        public int collar_id;

        [BytePositionAttribute(5, 8)]
        public int start_sector;
        [BytePositionAttribute(9)]
        public byte data_type;
        [BytePositionAttribute(10)]
        public byte sector_count;
        [BytePositionAttribute(11)]
        public byte collar_type;



    }

    /// <summary>
    /// None of these fields carries a byte position, so they add nothing to the encoded command.
    /// </summary>
    [Comment("As defined in the hardware (for orientation)")]
    public class Hardware : TerminalCommand
    {
        public int collar_id;

        public int parameter_b;

        public short parameter_c;

        public byte  collar_type;

    }





}
