/*
 * Device identification types: a device class enum, a category enum, and a device type enum whose
 * real members carry category attributes and explicit type numbers, plus a block of numbers from
 * 0xFF0000 upward for types without a real number. Also a same-type transform delegate and
 * contracts for objects that have a device ID or a bootloader flag.
 */
using System.Runtime.CompilerServices;
using NorleRo.Attributes;
using NorleRo.Formatters;
using NorleRo.Interfaces;
using NorleRo.Parsers;
using NorleRo.Threading;

namespace NorleRo.Types;

/// <summary>
/// Returns a value of the same type as its input, so transforms can be chained.
/// </summary>
public delegate TValue Transform<TValue>(TValue input);

/// <summary>
/// Numbers start at 1 and there is no zero member, so this enum's default value is an unnamed 0.
/// </summary>
public enum DRANOVEXDeviceClass
{
    VertexCollar = 1,
    ExternalSensor = 2,
    ConfigDevice = 3,
    DropOff = 4,
    TrapTransmitter = 5,
    DataLogger = 6,
}

/// <summary>
/// Implicit numbers run from 0 in declaration order (Vertex 0, Plus 1, Solar 2); inserting a member
/// renumbers all later ones.
/// </summary>
public enum DRANOVEXDevCat
{
    Vertex,
    Plus,
    Solar,
    Lite,
    Survey,
    Mini,
    Micro,
    Explorer,
    BLE,
    UHF,
    Iridium,
    Fusion,
    Globalstar,
    GSM,
    Camera,
    /// <summary>
    /// The Display text adds a space the identifier cannot hold; TrapTransmitter below does the
    /// same.
    /// </summary>
    [Display("Drop Off")]
    DropOff,
    [Display("Trap Transmitter")]
    TrapTransmitter,
    TT3,
    TT4,
    TT5,
    IoT,
    Other,
    Control,
    Solex,
    SimpleProx,
    GPS_SIM,
    GPS_SIM_Prox,
    VertexLite_REXT,
    VertexLite_PRO
}
/// <summary>
/// Numbers are explicit and not in numeric order (306 sits between 264 and 265), so place new
/// members by their number rather than by their neighbours, and check that the number is unused.
/// </summary>
public enum DRANOVEXDeviceType
{
    /// <summary>
    /// DeviceCategory lists every category the type falls in, here three; the count varies, two for
    /// Survey_Iridium and four for Vertex_Mini_Solar_Globalstar.
    /// </summary>
    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Plus, DRANOVEXDevCat.Iridium)]
    Vertex_Plus_Iridium = 263,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Plus, DRANOVEXDevCat.Globalstar)]
    Vertex_Plus_Globalstar = 264,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Fusion, DRANOVEXDevCat.IoT)]
    Vertex_Fusion_IoT = 306,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Plus, DRANOVEXDevCat.GSM)]
    Vertex_Plus_GSM = 265,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Plus, DRANOVEXDevCat.UHF)]
    Vertex_Plus_UHF = 288,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Lite, DRANOVEXDevCat.Iridium)]
    Vertex_Lite_Iridium = 266,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Lite, DRANOVEXDevCat.GSM)]
    Vertex_Lite_GSM = 267,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Lite, DRANOVEXDevCat.Globalstar)]
    Vertex_Lite_Globalstar = 268,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Survey, DRANOVEXDevCat.Iridium)]
    Vertex_Survey_Iridium = 278,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Survey, DRANOVEXDevCat.GSM)]
    Vertex_Survey_GSM = 281,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Survey, DRANOVEXDevCat.Globalstar)]
    Vertex_Survey_Globalstar = 273,

    /// <summary>
    /// Unlike the Vertex_Survey types, this one has no Vertex category.
    /// </summary>
    [DeviceCategory(DRANOVEXDevCat.Survey, DRANOVEXDevCat.Iridium)]
    Survey_Iridium = 262,

    [DeviceCategory(DRANOVEXDevCat.Survey, DRANOVEXDevCat.Globalstar)]
    Survey_Globalstar = 257,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Mini, DRANOVEXDevCat.Globalstar)]
    Vertex_Mini_Globalstar = 272,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Mini, DRANOVEXDevCat.Solar, DRANOVEXDevCat.Globalstar)]
    Vertex_Mini_Solar_Globalstar = 292,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Mini, DRANOVEXDevCat.UHF)]
    Vertex_Mini_UHF = 289,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Micro, DRANOVEXDevCat.UHF)]
    Vertex_Micro_UHF = 290,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Explorer)]
    Vertex_Explorer = 269,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Survey, DRANOVEXDevCat.IoT)]
    Vertex_Survey_IoT = 304,

    /// <summary>
    /// Display gives the shown text where the member name has underscores or differs from it.
    /// </summary>
    [DeviceCategory(DRANOVEXDevCat.Other)]
    [Display("Proximity/Seperation Tag")]
    ProxSep_Tag = 514,

    [DeviceCategory(DRANOVEXDevCat.Other)]
    [Display("Vaginal Implant")]
    Vaginal_Implant = 515,

    [DeviceCategory(DRANOVEXDevCat.Other)]
    [Display("Mortility Implant")]
    Mortility_Implant = 516,

    [DeviceCategory(DRANOVEXDevCat.Other)]
    [Display("Beacon Transmitter")]
    Beacon_Transmitter = 517,

    [DeviceCategory(DRANOVEXDevCat.Vertex, DRANOVEXDevCat.Camera)]
    Vertex_Camera = 526,

    [DeviceCategory(DRANOVEXDevCat.Other)]
    [Display("Trap Sensor")]
    TTr4p_Sensor = 546,

    [DeviceCategory(DRANOVEXDevCat.DropOff, DRANOVEXDevCat.UHF)]
    DropOff_UHF = 1042,

    [DeviceCategory(DRANOVEXDevCat.DropOff, DRANOVEXDevCat.UHF)]
    [Display("Drop Off External")]
    DropOff_UHF_External = 1044,

    [DeviceCategory(DRANOVEXDevCat.DropOff, DRANOVEXDevCat.BLE)]
    [Display("Drop Off BLE")]
    DropOff_BLE = 1043,

    [DeviceCategory(DRANOVEXDevCat.TrapTransmitter, DRANOVEXDevCat.TT3, DRANOVEXDevCat.Globalstar)]
    [Display("TT3 Globalstar")]
    TrapTransmitter_3_Globalstar = 1288,

    [DeviceCategory(DRANOVEXDevCat.TrapTransmitter, DRANOVEXDevCat.TT3, DRANOVEXDevCat.Iridium)]
    [Display("TT3 Iridium")]
    TrapTransmitter_3_Iridium = 1289,

    [DeviceCategory(DRANOVEXDevCat.TrapTransmitter, DRANOVEXDevCat.TT4, DRANOVEXDevCat.Globalstar)]
    [Display("TT4 Globalstar")]
    TrapTransmitter_4_Globalstar = 1313,

    [DeviceCategory(DRANOVEXDevCat.TrapTransmitter, DRANOVEXDevCat.TT5, DRANOVEXDevCat.Globalstar)]
    [Display("TT5 Globalstar")]
    TrapTransmitter_5_Globalstar = 1329,

    [DeviceCategory(DRANOVEXDevCat.Control)]
    [Display("RF Remote Stick")]
    RF_Remote_Stick = 769,

    /// <summary>
    /// The display text says BLE while the member name says Bluetooth, so searching by display text
    /// and by name give different hits.
    /// </summary>
    [DeviceCategory(DRANOVEXDevCat.Control)]
    [Display("BLE Remote Stick")]
    Bluetooth_Stick = 770,

    [DeviceCategory(DRANOVEXDevCat.Control)]
    [Display("Handheld Terminal")]
    Handheld_Terminal = 771,

    [DeviceCategory(DRANOVEXDevCat.Control)]
    [Display("Release Transmitter")]
    Release_Transmitter = 772,

    [DeviceCategory(DRANOVEXDevCat.Other)]
    [Display("Vertex Motion")]
    Vertex_Motion = 1537,

    [DeviceCategory(DRANOVEXDevCat.Solex, DRANOVEXDevCat.Iridium)]
    [Display("Solex")]
    Solex = 291,

    /// <summary>
    /// Zero has no attributes and is this enum's default value.
    /// </summary>
    UNDEFINED = 0,

    /// <summary>
    /// The placeholder block starts at 0xFF0000 (16711680), far above the largest real number here,
    /// 1537.
    /// </summary>
    [Display("Collar")]
    SOME_COLLAR_DEVICE = 0xFF0000,
    SOME_HHT_DEVICE = 0xFF0002,
    [Display("Drop Off")]
    SOME_RTT_DEVICE = 0xFF0003,
    /// <summary>
    /// Declared after 0xFF0003 but numbered 0xFF0001; the block from 0xFF0000 to 0xFF0006 has no
    /// gaps.
    /// </summary>
    SOME_RF_DEVICE = 0xFF0001,
    SOME_BLE_DEVICE = 0xFF0004,
    SOME_MOTION_DEVICE = 0xFF0005,
    A_LINK_MANAGER = 0xFF0006,

    /// <summary>
    /// Types the parts name whose type numbers are not given here: they take numbers in the placeholder range, so none matches a number read from a device.
    /// </summary>
    CollarCombiIDOverride = 0xFF0010,
    /// <summary>
    /// Numbers run one apart from 0xFF0010 to 0xFF0040 with no gaps; the next free one is 0xFF0041,
    /// and 0xFF0007 to 0xFF000F are not assigned in this enum.
    /// </summary>
    MotionIDOverride = 0xFF0011,
    RemoteReleaseIDOverride = 0xFF0012,
    BluetoothStickIDOverride = 0xFF0013,
    RemoteStickIDOverride = 0xFF0014,
    HandheldTerminalIDOverride = 0xFF0015,
    LinkManagerIDOverride = 0xFF0016,
    RF_ADAPTER = 0xFF0017,
    CollarTransceiver = 0xFF0018,
    CollarTransmitter = 0xFF0019,
    HandheldProgrammer = 0xFF001A,
    Laptop_Programmer = 0xFF001B,
    TablettProgrammer = 0xFF001C,
    HandheldTransceiver = 0xFF001D,
    HandHeldW_BT = 0xFF001E,
    RemoteTrainer = 0xFF001F,
    DogBone = 0xFF0020,
    SETBLECollar = 0xFF0021,
    SETCollarRFStick = 0xFF0022,
    TEAM_COLLAR = 0xFF0023,
    VAST_BASE = 0xFF0024,
    URG_UHF_Terminal = 0xFF0025,
    DRANOVEXDriverStick = 0xFF0026,
    DRANOVEXVertexCollar1 = 0xFF0027,
    DRANOVEXVertexCollar2 = 0xFF0028,
    DRANOVEXVertexCollar3 = 0xFF0029,
    VASCCCollar = 0xFF002A,
    ExternalSensorV2 = 0xFF002B,
    ExternalSensorV3 = 0xFF002C,
    ExternalSensorV3LTE = 0xFF002D,
    TrapTransmitter = 0xFF002E,
    TrapTransmitterTT3 = 0xFF002F,
    TrapTransmitterTT4 = 0xFF0030,
    UHF_Rec = 0xFF0031,
    FireFlyStick = 0xFF0032,
    HY_COLLAR_3 = 0xFF0033,
    HY_COLLAR_PLUS = 0xFF0034,
    HY_COLLAR_PLUS_V3 = 0xFF0035,
    BLE_Base = 0xFF0036,
    Units = 0xFF0037,
    Unit_Evenet_Recorder = 0xFF0038,
    WVT = 0xFF0039,
    Mock = 0xFF003A,
    RemoteEBox = 0xFF003B,
    HandCollar = 0xFF003C,
    ControlTerminal = 0xFF003D,
    TerminalCollar = 0xFF003E,
    SIK_V_2 = 0xFF003F,
    /// <summary>
    /// 0xFF0040 is 16711744, well inside the int range this enum uses by default.
    /// </summary>
    GENERIC__USB_SERIAL_PORT = 0xFF0040,
}

/// <summary>
/// DeviceID is an unsigned 32-bit number while the device type enum is int-based, so converting one
/// into the other needs an explicit cast.
/// </summary>
public interface IHasDeviceID
{
    uint DeviceID { get; }
}

/// <summary>
/// Flag for whether the device is in its bootloader.
/// </summary>
public interface IHasBootloader
{
    Boolean IsInBootloader { get; }
}
