using System;

namespace IxdaVel.ErrorHandling
{
    /// <summary>
    /// Status bytes from the release transmitter; 0 is success.
    /// </summary>
    public enum ReleaseTransmitterResponseCode
    {
        USB_COMMAND_OK = 0x00,                          // USB command ok

        USB_ERR_UNKNOWN_RT_COMMAND = 0x01,              // USB Command: unknown RT command
        USB_ERR_PARAMETER_TIMEOUT = 0x02,               // USB Command: timeout occured at receiving all expected Parameter
        USB_ERR_PARAMETER_LENGTH = 0x03,                // USB Command: Error on Parameter Length (more parameter than expected)
        USB_ERR_PARAMETER_CRC = 0x04,                   // USB Command: Error at CRC Checksum

        USB_ERR_INVALID_SDCARD_SECTOR_NUMBER = 0x05,    // USB Command: invalid SDCARD Sector number

        /// <summary>
        /// The values are not contiguous: 0x06, 0x07 and 0x0A-0x0E are not defined.
        /// </summary>
        USB_ERR_INVALID_EXT_DEVICE_ID = 0x08,           // USB Command: Invalid External Device ID
        USB_ERR_MEMORY_FULL = 0x09,                     // USB Command: External Device List Full
        USB_ERR_INVALID_EXT_DEVICE_TYPE = 0x0F,         // USB Command: Invalid External Device Type

        /// <summary>
        /// Codes from 0x10 up report failures on the radio link, not on USB.
        /// </summary>
        USB_ERR_UHF_NO_HELLO_PACKET_RECEIVED = 0x10,    // UHF Command: No "HELLO" Packet received
        USB_ERR_UHF_PARAMETER_PACKET_TIMEOUT = 0x11,    // UHF Command: timeout occured at receiving all expected Parameter
        USB_ERR_UHF_TX_FAILED = 0x12,                   // UHF Command: Tx of UHF Packet failed
        USB_ERR_UHF_DEV_CMD_ERROR = 0x13,               // UHF Command: Device Command rejected
        USB_ERR_UHF_TOO_MANY_CRC_ERRORS = 0x14          // UHF Command: too many CRC Errors occured
    }
}
