/*
 * Translates response bytes into names and builds enum source from C header defines. Interpret
 * picks one of three code tables: handheld terminals use the bootloader or firmware table
 * depending on BootloaderIdentification, and other device types use Default. A byte missing from
 * the chosen table yields a text naming the table and the byte in hex. TryRead turns #define lines
 * of a header file into enum member lines in the form these tables use.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using NorleRo.EnumHelpers;
using NorleRo.FileSystem;
using NorleRo.Interfaces;
using NorleRo.Types;


namespace IxdaVel.Communication.ErrorHandling
{
    public class ResponseCodes : IFileAnaylzer<string>
    {
        /// <summary>
        /// Codes for devices other than handheld terminals; values are not contiguous, so bytes
        /// such as 0x02 to 0x04 fall through to the undefined text.
        /// </summary>
        public enum Default
        {
            SUCCESS = 0x0,
            UNKNOWN_CMD = 0x01,
            NOT_LISTENING = 0x05,
            LISTENING = 0x06,
            CONNECT_TIMEOUT = 0x07,
            NO_CONNECT_WHILE_LISTENING = 0x08,
            TX_FAILED = 0x09,
            CONNECT_ERROR = 0x0A,
            UNKNOWN_ERROR = 0x0B,
            PARAM_LENGTH_ERROR = 0x0C,
            DEV_PARAM_ERROR = 0x0E,
            DEV_WRITE_CONFIG_ERROR = 0x0F,
            DEV_CONFIG_ACKN_TIMEOUT = 0x10,
            NO_HELLO_PACKET = 0x11,
            NO_VALID_ID_TYPE = 0x12,
            PARAM_PACKET_TIMEOUT = 0x13,
            FIRMWARE_PAGE_ERROR = 0x18,
            FIRMWARE_PAGE_DATA_TIMEOUT = 0x19,
            FIRMWARE_PAGE_CRC_TIMEOUT = 0x20,
            FIRMWARE_PAGE_CRC_ERROR = 0x21,
            FIRMWARE_CRC_ERROR = 0x23,
            PARAM_CRC_ERROR = 0x28,
            PAGE_HEADER_ERROR = 0x29,
            DEV_CMD_ACKN_TIMEOUT = 0x30,
            DEV_READ_DATA_TIMEOUT = 0x31,
            DEV_FW_ERASE_ERROR = 0x32,
            DEV_FW_READ_DATA_ERROR = 0x33,
            DEV_FW_READ_DATA_TIMEOUT = 0x34,
            FW_PAGE_CRC_ERROR = 0x35,
            DEV_WRITE_FW_ERROR = 0x36,
            DEV_FW_WRITE_DATA_TIMEOUT = 0x37,
            DEV_FW_ERASE_TIMEOUT = 0x39,
            DEV_READ_DATA_PAGENR_EXCEED = 0x3A,
            DEV_READ_DATA_STARTPACKET_ERROR = 0x3B,
            DEV_READ_DATA_ENDPACKET_ERROR = 0x3C,
            DEV_NO_DEVICE_CONNECTION = 0x3D,
            DEV_WRITE_BLE_FW_ERROR = 0x3E,
            BLE_FW_PAGE_CRC_ERROR = 0x3F,
            DEV_BLE_FW_WRITE_DATA_TIMEOUT = 0x40,
            DEV_BLE_FW_ERASE_ERROR = 0x41,
            DEV_BLE_FW_ERASE_TIMEOUT = 0x42,
            DEV_BLE_FW_STICK_DEVICE_NOT_ACQUIRED = 0x43,
            DEV_BLE_FW_STICK_SILICON_ID_NOT_MATCHED = 0x44,
            DEV_BLE_FW_STICK_FLASH_NOT_ERASED = 0x45,
            DEV_BLE_FW_STICK_CHECKSUM_NOT_CALCULATED = 0x46,
            DEV_BLE_FW_STICK_BLE_NOT_PROGRAMMED = 0x47,
            DEV_BLE_FW_STICK_PROT_NOT_WRITTEN = 0x48,
            DEV_BLE_FW_STICK_PROT_NOT_MATCHED = 0x49,
            DEV_BLE_FW_STICK_CHECKSUM_NOT_MATCHED = 0x4A,
            BLE_ERR_DISCONNECT_TIMEOUT = 0x4B,
            DEV_READ_DATA_HEADER_TIMEOUT_ERROR = 0x4C,
            DEV_READ_DATA_FOOTER_TIMEOUT_ERROR = 0x4D,
            DEV_DROP_OFF_BOOTLOADER_START_FAILED = 0x4E,
            DEV_DROP_OFF_FLASH_SIZE_WRONG = 0x4F,
            DEV_DROP_OFF_BOOTLOADING_FAILED = 0x50,
            DEV_DROP_OFF_BOOTLOADER_END_FAILED = 0x51,
            DEV_DROP_OFF_BOOTLOADER_ACK_TIMEOUT = 0x52,
            DEV_DROP_OFF_FIRMWARE_PAGE_NR_INVALID = 0x53,
        }

        /// <summary>
        /// Used only while a handheld terminal runs its bootloader; 0xFF is the one code above
        /// 0x06.
        /// </summary>
        public enum TerminalBootloader
        {
            USB_COMMAND_OK = 0x0,
            FIRMWARE_NOT_VALID = 0x01,
            FIRMWARE_NOT_ERASED = 0x02,
            PAGE_HEADER_ERROR = 0x03,
            PAGE_DATA_ERROR = 0x04,
            PAGE_CRC_ERROR = 0x05,
            FIRMWARE_CRC_ERROR = 0x06,
            USB_COMMAND_FAULT = 0xFF,
        }

        /// <summary>
        /// Used for handheld terminals outside the bootloader; members are listed out of numeric
        /// order, which does not matter because lookup is by value.
        /// </summary>
        public enum TerminalFirmware
        {
            USB_COMMAND_OK = 0x0,
            USB_ERR_UNKNOWN_HHT_COMMAND = 1,
            USB_ERR_PARAMETER_TIMEOUT = 2,
            USB_ERR_PARAMETER_LENGTH = 3,
            USB_ERR_PARAMETER_CRC = 4,
            USB_ERR_INVALID_SDCARD_SECTOR_NUMBER = 5,
            USB_ERR_INVALID_EXT_DEVICE_ID = 8,
            USB_ERR_MEMORY_FULL = 9,
            USB_ERR_INVALID_EXT_DEVICE_TYPE = 15,

            USB_ERR_UHF_NO_HELLO_PACKET_RECEIVED = 16,
            USB_ERR_UHF_PARAMETER_PACKET_TIMEOUT = 17,
            USB_ERR_UHF_TX_FAILED = 18,
            USB_ERR_UHF_DEV_CMD_ERROR = 19,
            USB_ERR_UHF_TOO_MANY_CRC_ERRORS = 20,

            USB_ERR_NO_DATA_AVAILABLE = 13,
            USB_ERR_INVALID_DATA_TYPE = 12,

        }

        public static string Interpret(byte response, HardwareIdentifier device)
        {
            // Only Handheld_Terminal has its own tables, so the bootloader check runs for no other
            // type.
            if(device.DeviceType == DRANOVEXDeviceType.Handheld_Terminal)
            {
                if (BootloaderIdentification.IsInBootloader(device))
                {
                    return get<TerminalBootloader>(response, "Terminal Bootloader");
                }

                return get<TerminalFirmware>(response, "Terminal Firmware");
            }

            return get<Default>(response, "Device");

            static string get<TCode>(byte response, string name)
                where TCode : Enum
            {
                // E.g. for a non-terminal device 0x0C gives "PARAM_LENGTH_ERROR", while 0x2A,
                // absent from Default, gives "Undefined Device response 2A".
                if(!Enums.TryGetValue<TCode>(response, out var code))
                {
                    return $"Undefined {name} response {response:X2}";
                }

                return $"{code}";
            }

        }

        /// <summary>
        /// Returns true in every case; a file without usable defines yields an empty string.
        /// </summary>
        public static bool TryRead(FilePath file, out string result)
        {
            // Keeps trimmed #define lines that split on spaces into exactly a name and a value, so
            // lines with a trailing comment or tab separators are skipped; e.g. "#define
            // MSG_TX_FAILED 0x09" becomes "TX_FAILED = 0x09,".
            var lines = from l in file.ReadAllLines().Select(l => l.Trim())
                        where l.StartsWith("#define")
                        let l2 = l.TrimStart("#define")
                        let parts = l2.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                        where parts.Length == 2
                        select parts[0].TrimStart("MSG_") + " = " + parts[1] + ",";


            result = string.Join("\n", lines);

            return true;
        }
    }
}
