/*
 * Bootloader status codes: zero is success, 0x01 to 0x06 name firmware and page failures, and 0xFF
 * is USB_COMMAND_FAULT.
 */
namespace IxdaVel.ErrorHandling
{
    public enum RTBootloaderResponseCode
    {
        USB_COMMAND_OK = 0x00,

        FIRMWARE_NOT_VALID = 0x01,
        FIRMWARE_NOT_ERASED = 0x02,
        PAGE_HEADER_ERROR = 0x03,
        PAGE_DATA_ERROR = 0x04,
        PAGE_CRC_ERROR = 0x05,
        FIRMWARE_CRC_ERROR = 0x06,


        USB_COMMAND_FAULT = 0xFF
    }
}
