namespace IxdaVel.Communication.ErrorHandling
{

    /// <summary>
    /// Status bytes from the device; zero means success and every nonzero value is an error or
    /// state report.
    /// </summary>
    public enum DeviceResponseCode
    {
        USB_COMMAND_OK = 0x00,                      // USB command ok

        MSG_UNKNOWN_CMD = 0x01,                     // error unknown command
        MSG_PARAMETER_ERROR = 0x02,                 // parameter error
        MSG_XTAL_FAILURE = 0x03,                    // error OCSO XTAL
        MSG_PLL_RANGING_FAILURE = 0x04,             // PLL Error
        MSG_NOT_LISTENING = 0x05,                   // receiver not in listening state
        MSG_LISTENING = 0x06,                       // receiver in listening state
        MSG_CONNECT_TIMEOUT = 0x07,                 // connect timeout
        MSG_NO_CONNECT_WHILE_LISTENING = 0x08,      // after 4x timeout errors the receiver activate the periodically standby
        MSG_TX_FAILED = 0x09,                       // tx of UHF packet failed
        MSG_CONNECT_ERROR = 0x0A,                   // wrong collar id, cannot connect
        MSG_UNKNOWN_ERROR = 0x0B,                   // unknown error
        MSG_PARAM_LENGTH_ERROR = 0x0C,              // parameter length doesn't match with config
        MSG_TOO_MANY_CRC_ERRORS = 0x0D,             // too many CRC errors occured
        MSG_DEV_PARAM_ERROR = 0x0E,                 // wrong configuration data at device
        MSG_DEV_WRITE_CONFIG_ERROR = 0x0F,          // error at writing config
        MSG_DEV_CONFIG_ACKN_TIMEOUT = 0x10,         // acknowledge timeout for changing config
        MSG_NO_HELLO_PACKET = 0x11,                 // no PING packet
        MSG_NO_VALID_ID_TYPE = 0x12,                // no valid ID type
        MSG_PARAM_PACKET_TIMEOUT = 0x13,            // parameter timeout (IPC> USB)
        MSG_WRONG_PARAM_LENGTH_FROM_DEV = 0x14,     // wrong parameter length from device
        MSG_DEV_READ_DATA_ERROR = 0x15,             // error at reading data

        MSG_NO_VALID_USB_WS_FIRMWARE = 0x16,        // device has no valid firmware for bootloader
        MSG_NO_VALID_USB_WS_FW_CMD = 0x17,          // command for bootloader not valid

        MSG_FIRMWARE_PAGE_ERROR = 0x18,             // error writing page to FLASH
        MSG_FIRMWARE_PAGE_DATA_TIMEOUT = 0x19,      // timeout waiting for data
        /// <summary>
        /// The values jump from 0x19 to 0x20, so 0x1A-0x1F are not defined codes.
        /// </summary>
        MSG_FIRMWARE_PAGE_CRC_TIMEOUT = 0x20,       // timeout waiting for CRC
        MSG_FIRMWARE_PAGE_CRC_ERROR = 0x21,         // CRC Page Error
        MSG_FIRMWARE_NOT_ERASED = 0x22,             // error writing page flash
        MSG_FIRMWARE_CRC_ERROR = 0x23,              // error CRC complete FW

        MSG_FRQ_OUT_OUF_RANGE = 0x24,               // tx freq selected is outside of the supported range
        MSG_NO_VALID_FRQ_CMD = 0x25,                // tx are no valid frequency

        MSG_TX_POWER_OUT_OF_RANGE = 0x26,           // too low/high for the current frequency

        MSG_NO_READ_DATA_DURING_BL_CON = 0x27,      // during bootloader ws, attempt to read data from device has no effect

        MSG_PARAM_CRC_ERROR = 0x28,                 // CRC Param download failed

        MSG_PAGE_HEADER_ERROR = 0x29,               // Page header error

        /// <summary>
        /// These four are reported when a board field that can only be set once is set again.
        /// </summary>
        MSG_BOARD_ID_ALREADY_SET = 0x2A,
        MSG_BOARD_TYPE_ALREADY_SET = 0x2B,
        MSG_BOARD_PROD_NUM_ALREADY_SET = 0x2C,
        MSG_BOARD_PROD_DATE_ALREADY_SET = 0x2D,

        MSG_NO_DEV_CMD_DURING_BL_CON = 0x2E,        // no further device command during bootloader connection

        MSG_DEV_CMD_ERROR = 0x2F,                   // device command rejected

        MSG_DEV_CMD_ACKN_TIMEOUT = 0x30,            // timeout during acknowedge from device

        MSG_DEV_READ_DATA_TIMEOUT = 0x31,           // timeout during data read from device

        MSG_DEV_FW_ERASE_ERROR = 0x32,              // firmware erase error

        MSG_DEV_FW_READ_DATA_ERROR = 0x33,          // firmware read data error
        MSG_DEV_FW_READ_DATA_TIMEOUT = 0x34,        // firmwae read data timeout

        MSG_FW_PAGE_CRC_ERROR = 0x35,               // firmware page crc error

        MSG_DEV_WRITE_FW_ERROR = 0x36,              // firmware write error
        MSG_DEV_FW_WRITE_DATA_TIMEOUT = 0x37,       // firmware write data timeout

        MSG_NO_BOOTLOADER_CONNECTION = 0x38,        // there is no bootloader connection (for d.sight usb bootloader)

        MSG_DEV_FW_ERASE_TIMEOUT = 0x39             // firmware erase timeout
    }
}
