/*
 * Codes for configuration targets: parameters at 0x0000, flash pages and BLE firmware from 0x0100.
 */
using NorleRo.Classes;

namespace SelreTra.Protocol.Types
{
    public enum ConfigType
    {
        FactUser_Params = 0x0000,
        MCU_Flash_Page = 0x0100,
        SDCard_Flash_Page = 0x0101,
        BLEFirmware = 0x0102
    }
}
