/*
 * Product list in which each member carries its code string in a Device attribute for end devices
 * and sticks, or a Controller attribute for controllers. The code lives in the attribute, not in
 * the member's numeric value, so reordering members leaves the codes unchanged.
 */
using static IxdaVel.Configuration.Devices.DRANOVEXPort;

namespace IxdaVel.Configuration.Devices
{
    public enum DRANOVEXProduct
    {
        [Device("C050")]
        VertexCollar,
        [Device("C060")]
        VertexMotion,

        [Device("C020")]
        BluetoothStick,

        [Device("C000")]
        RemoteStick,

        [Device("C012")]
        ReleaseTransmitterDevice, 
        [Device("C011")]
        HandheldTerminalDevice,
        [Device("C010")]
        HandheldTerminal2013_Bootloader,


        [Controller("E4EC")]
        ReleaseTransmitterController,
        [Controller("E4E8")]
        LinkManager,
        [Controller("E4E9")]
        HandheldTerminalController

    }
}
