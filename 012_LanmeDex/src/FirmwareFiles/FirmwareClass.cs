/*
 * Lists the firmware classes. Each value packs a class byte in its high byte and a version byte in
 * its low byte; for example, VertexLiteV1 = 0x0401 is class 0x04, version 0x01. The footer stores
 * these two bytes. FirmwareClassAnalyzer turns each member's attributes into a device qualifier,
 * and device lookup tests the qualifiers in the analyzer's order and takes the first match.
 */
using LanmeDex.Qualifiers;
using static LanmeDex.Qualifiers.CategoryQualifiers;
using NorleRo.Attributes;
using NorleRo.Types;
namespace LanmeDex.FirmwareFiles;
/// <summary>
/// This enum identifies a combination of firmware files for a device (category, device type, pcb version).
/// </summary>
[WikiAttribute("http://techwiki.example/index.php/TechWiki:Firmware_Classes#Firmware_Classes_and_Versions")]
public enum FirmwareClass : int
{
    /// <summary>
    /// Skipped by the analyzer, rejected by strict validation, and treated as no class by
    /// Firmware.Name.
    /// </summary>
    Undefined = 0x0000,
    #region common
    [Qualifiers.CategoryQualifiers.Device(CommonQualifier.TerminalV6)]
    HandheldTerminalV6 = 0x0101,
    [Qualifiers.CategoryQualifiers.Device(CommonQualifier.TerminalV7)]
    HandheldTerminalV7 = 0x0102,
    [Qualifiers.CategoryQualifiers.Device(CommonQualifier.RTTV6)]
    ReleaseTransmitterV6 = 0x0201,
    [Qualifiers.CategoryQualifiers.Device(CommonQualifier.RTTV7)]
    ReleaseTransmitterV7 = 0x0202,
    #endregion
    #region vertex
    [Vertex(DRANOVEXDevCat.Plus)]
    [PCBMajor(1, 2, 3, 4)]
    VertexPlusV1 = 0x0301,
    [Vertex(DRANOVEXDevCat.VertexLite_REXT, DRANOVEXDevCat.Lite, DRANOVEXDevCat.VertexLite_PRO)]
    [PCBMajor(1, 2, 7, 8)]
    VertexLiteV1 = 0x0401,
    [Qualifiers.CategoryQualifiers.Category(DRANOVEXDevCat.Micro)]
    [PCBMajor(1, 2)]
    VertexMicroV1 = 0x0501,
    #endregion
    [DeviceType(DRANOVEXDeviceType.Solex)]
    SolexV1 = 0x0601,
    #region external sensor
    /// <summary>
    /// The three external sensor classes carry the same device-type list and no PCBMajor. The
    /// analyzer can only tell them apart by the trailing digit of their names, and only if the
    /// converted qualifier holds no PCB version.
    /// </summary>
    [DeviceType(DRANOVEXDeviceType.ExternalSensorV2, DRANOVEXDeviceType.ExternalSensorV3, DRANOVEXDeviceType.ExternalSensorV3LTE)]
    ExternalSensorV2 = 0x0702,
    [DeviceType(DRANOVEXDeviceType.ExternalSensorV2, DRANOVEXDeviceType.ExternalSensorV3, DRANOVEXDeviceType.ExternalSensorV3LTE)]
    ExternalSensorV3 = 0x0703,
    [DeviceType(DRANOVEXDeviceType.ExternalSensorV2, DRANOVEXDeviceType.ExternalSensorV3, DRANOVEXDeviceType.ExternalSensorV3LTE)]
    ExternalSensorV4 = 0x0704,
    #endregion
    #region implants
    [DeviceType(DRANOVEXDeviceType.Mortility_Implant)]
    MortalityImplantV2 = 0x0801,
    #endregion
    #region camera
    /// <summary>
    /// The GoPro and Foxeer classes have identical attributes, so a matching device resolves to
    /// whichever one the analyzer lists first.
    /// </summary>
    [DeviceType(DRANOVEXDeviceType.Vertex_Camera)]
    [PCBMajor(2)]
    VertexCamera_GoPro = 0x0901,
    [DeviceType(DRANOVEXDeviceType.Vertex_Camera)]
    [PCBMajor(2)]
    VertexCamera_Foxeer = 0x0902,
    [DeviceType(DRANOVEXDeviceType.Vertex_Camera)]
    [PCBMajor(1)]
    VertexCamera_Vision = 0x0903,
    #endregion
    #region drop-off and uhf check
    [DeviceType(DRANOVEXDeviceType.UHF_Rec)]
    UHF_RemotStickV1 = 0x0a01,
    [DeviceType(DRANOVEXDeviceType.FireFlyStick)]
    BluetoothStickV1 = 0x0b01,
    /// <summary>
    /// Shares class byte 0x0b with BluetoothStickV1 and differs only in the version byte.
    /// </summary>
    [CategoryQualifiers.Category(DRANOVEXDevCat.DropOff)]
    [PCBMajor(2)]
    DropOffV2 = 0x0b02,
    #endregion
    #region trap transmitter
    [Qualifiers.CategoryQualifiers.Device(CommonQualifier.TrapTransmitter3)]
    [PCBMajor(3)]
    TrapTransmitterTT3 = 0x0d01,
    /// <summary>
    /// TT4 and TT5 firmware target the same device type and are told apart only by PCB major 0
    /// versus 1.
    /// </summary>
    [DeviceType(DRANOVEXDeviceType.TrapTransmitterTT4)]
    [PCBMajor(0)]
    TrapTransmitterTT4 = 0x0d02,
    [DeviceType(DRANOVEXDeviceType.TrapTransmitterTT4)]
    [PCBMajor(1)]
    TrapTransmitterTT5 = 0x0d03,
    #endregion
    #region vertex Motion 2
    [DeviceType(DRANOVEXDeviceType.Vertex_Motion)]
    [PCBMajor(1)]
    VertexMotionV1 = 0x0e01,
    [DeviceType(DRANOVEXDeviceType.Vertex_Motion)]
    [PCBMajor(2)]
    VertexMotionV2 = 0x0e02,
    #endregion
}
