/*
 * Numbers the subsystems of a device, with the same numbers a device uses. Members are not listed
 * in numeric order, so each one is identified by its value, not by its position.
 */
namespace LanmeDex.Types;

public enum DeviceSubsystem
{
    SYSTEM = 1,
    GPS = 2,
    UHF_COMMUNICATION = 3,
    VHF_BEACON = 4,
    GLOBALSTAR = 5,
    MOR_HIB_ACT = 6,
    IRIDIUM = 7,
    UHF_TAG = 8,
    TRAP = 9,
    /// <summary>
    /// DROP_OFF is 16, although it is listed before the members numbered 10 to 15.
    /// </summary>
    DROP_OFF = 16,
    UHF_RECEIVER_EXTERNAL_SENSOR = 10,
    VF = 11,
    GSM = 12,
    TEMP_ACT = 13,
    VERTEX_LOGGER = 15,
    CAMERA_SENSOR = 14,
    DOSIMETER = 17,
    CAMERA_CONTROL = 18,
    NBIoT = 19,
    MAGNETOMETER = 20,
    INTERNAL = 127
}
