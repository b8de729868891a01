/*
 * Tags each qualifier with attributes that select devices by category, by device type, and by PCB
 * major version. A member with several device types covers all of them. A member with PCBMajor
 * adds a board version to the match.
 */
using static LanmeDex.Qualifiers.CategoryQualifiers;
using NorleRo.Types;
namespace LanmeDex.Qualifiers;

public enum CommonQualifier
{
    /// <summary>
    /// SurveyV7 is chosen by device category and PCB major 7, not by device type.
    /// </summary>
    [CategoryQualifiers.Category(DRANOVEXDevCat.Survey)]
    [PCBMajor(7)]
    SurveyV7,
    /// <summary>
    /// ExternalSensors lists four device types and has no PCBMajor attribute.
    /// </summary>
    [DeviceType(DRANOVEXDeviceType.ExternalSensorV2, DRANOVEXDeviceType.ExternalSensorV3, DRANOVEXDeviceType.Mortility_Implant, DRANOVEXDeviceType.ExternalSensorV3LTE)]
    ExternalSensors,
    /// <summary>
    /// TerminalV6 and TerminalV7 share the same device type and differ only in PCBMajor, 6 against
    /// 7. RTTV6 and RTTV7 follow the same pattern.
    /// </summary>
    [DeviceType(DRANOVEXDeviceType.Handheld_Terminal)]
    [PCBMajor(6)]
    TerminalV6,
    [DeviceType(DRANOVEXDeviceType.Handheld_Terminal)]
    [PCBMajor(7)]
    TerminalV7,
    [DeviceType(DRANOVEXDeviceType.Release_Transmitter)]
    [PCBMajor(6)]
    RTTV6,
    [DeviceType(DRANOVEXDeviceType.Release_Transmitter)]
    [PCBMajor(7)]
    RTTV7,
    [DeviceType(DRANOVEXDeviceType.TrapTransmitterTT3, DRANOVEXDeviceType.TrapTransmitter)]
    TrapTransmitter3

}
