/*
 * Command codes stored as byte values, so casting a member to byte gives its code directly. The
 * values aren't consecutive, so they can't be walked by incrementing.
 */
namespace IxdaVel.Configuration.Commands
{
    public enum FTDICommand : byte
    {
        GetInfoPacket = 0x21,
        GetColList = 0x31,
        ListenMode = 0x23,
        ConnToCol = 0x24,
        DisconnFromCol = 0x34,
        ReadConfig = 0x25,
        WriteConfig = 0x26,
        ReadColFW = 0x27,
        WriteFirmware = 0x28,
        WriteDropOffFW = 0x38,
        EreaseFirmware = 0x29,
        ReadData = 0x2A,
        WriteData = 0x2B,
        DeviceCmd = 0x2C,
        ConfigCmd_Stick = 0x2D,
        FWCmd_Stick = 0x2E,
        WriteFW_Stick = 0x3E
    }
}
