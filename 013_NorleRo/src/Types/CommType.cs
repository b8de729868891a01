/*
 * Kinds of communication link. Each member is tagged with exactly one CommSourceAttribute group,
 * Null, Hardware, Remote or Helper, and the enum itself carries a Printer attribute for
 * CommSourceAttribute.
 */
using NorleRo.Attributes;
using NorleRo.MetaProgramming.Documentations;

namespace NorleRo.Types;

[Printer<CommSourceAttribute>]
public enum CommType
{
    /// <summary>
    /// UNDEFINED is 0, the default value, and the only member in the Null group.
    /// </summary>
    [CommSourceAttribute.Null]
    UNDEFINED,

    /// <summary>
    /// Members take implicit numbers in declaration order (USB 1, FTDI 2), so inserting a member
    /// shifts every later value; append new ones at the end with one group attribute.
    /// </summary>
    [CommSourceAttribute.Hardware]
    USB,

    [CommSourceAttribute.Hardware]
    FTDI,

    [CommSourceAttribute.Remote]
    UHF,

    [CommSourceAttribute.Remote]
    BLE,

    [CommSourceAttribute.Hardware]
    Terminal,

    [CommSourceAttribute.Helper]
    External,

    [CommSourceAttribute.Hardware]
    SerialPort,

    [CommSourceAttribute.Helper]
    DEBUG,

    [CommSourceAttribute.Remote]
    RFIDMover,

    [CommSourceAttribute.Remote]
    RFIDReader,

    [CommSourceAttribute.Hardware]
    VendorUsb,

    [CommSourceAttribute.Hardware]
    BMPSerialPort,

    [CommSourceAttribute.Remote]
    DRANOVEXComm,

    [CommSourceAttribute.Hardware]
    VCPB,

    [CommSourceAttribute.Helper]
    Protocol,

    [CommSourceAttribute.Helper]
    Noop,

    [CommSourceAttribute.Remote]
    RFStick,

    [CommSourceAttribute.Remote]
    SubG,

    [CommSourceAttribute.Remote]
    RFRS,

    [CommSourceAttribute.Helper]
    Virtual,

    [CommSourceAttribute.Remote]
    CBridge,

    [CommSourceAttribute.Remote]
    NBridge,

    /// <summary>
    /// A simulated device linked through a file.
    /// </summary>
    [CommSourceAttribute.Helper]
    File,

    /// <summary>
    /// Devices reached only through a control device.
    /// </summary>
    [CommSourceAttribute.Remote]
    WifiDevice,

    [CommSourceAttribute.Remote]
    UsbDevice,

    [CommSourceAttribute.Hardware]
    WLANStick,

    [CommSourceAttribute.Hardware]
    RF_Base_Station_Bootloader,

    [CommSourceAttribute.Hardware]
    CAN,
}
