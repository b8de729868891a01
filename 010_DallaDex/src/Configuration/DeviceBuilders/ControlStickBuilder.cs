/*
 * Builds control-stick devices. It reads the device's info packet and parses it as an RF or BLE
 * stick packet according to the device type already set on the access. From the packet's parameter
 * list it creates a SoftwareIdentifier, then constructs the matching stick class.
 */
using System.Net.Http;
using System.Threading.Tasks;
using DallaDex.Processing;
using IxdaVel.API;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders;

public class ControlStickBuilder : DeviceBuilder<ControlDevice>
{
    public override bool CanBuild(HardwareIdentifier id)
        => id.IsControlDevice();

    public override async Task<Failable<ControlDevice>> BuildDeviceConfig(IDeviceAccess access)
    {
        // The info packet is read through the access wrapper, labelled with "BuildDeviceConfig".
        var packet = await access.Access((api) => api.GetInfoPacket(access.Device), "BuildDeviceConfig");

        if (packet.Failed)
        { return packet.Exception; }

        DRANOVEXDeviceType type = access.Device.DeviceType;

        // Any type other than the two stick types yields null here and ends the build with a
        // DeviceBuilderException.
        ParameterList? parameterList = type switch
        {
            DRANOVEXDeviceType.RF_Remote_Stick => (RFStickInfoPacket.Create(packet)).ParameterList,
            DRANOVEXDeviceType.Bluetooth_Stick => (BLEStickInfoPacket.Create(packet)).ParameterList,
            _ => null
        };

        if (parameterList is null)
        { return new DeviceBuilderException($"{type} is not a supported control device"); }

        SoftwareIdentifier softwareIdentifier = new SoftwareIdentifier(parameterList);

        // This switches on the same type a second time. Only the two stick types give a non-null
        // list, so by this point type is one of them.
        return type switch
        {
            DRANOVEXDeviceType.RF_Remote_Stick => new RFRemoteStick(access.Device, softwareIdentifier),
            DRANOVEXDeviceType.Bluetooth_Stick => new BLE_Stick(access.Device, softwareIdentifier),
            _ => new DeviceBuilderException($"{type} is not a supported control device")
        };
    }
}
