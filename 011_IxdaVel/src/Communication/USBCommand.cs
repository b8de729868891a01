namespace IxdaVel.Communication
{
    /// <summary>
    /// Top-level USB command bytes; all of them are in the 0xB5-0xBC range.
    /// </summary>
    public enum USBCommand : byte
    {
        ReadConfig = 0xB5,                      // USB Read Device Configuration
        WriteConfig = 0xB6,                     // USB Write Device Configuration

        ReadData = 0xBA,                        // read data from device
        WriteData = 0xBB,                       // write data to device

        DeviceCmd = 0xBC                        // specific device command (remote control bootloader)
    }
}
