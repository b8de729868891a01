/*
 * Flashes a device over a UHF link through an RF remote stick. It finds the first stick among the
 * control devices and derives a proxy identifier for the target. It connects the driver, puts the
 * device into its bootloader and reads its software identifier. The firmware is validated against
 * that identity, then erased and written. Connection events report Reset before the bootloader
 * connect, then Busy on success or ConnectionFailure on failure.
 */
using System.Linq;
using System.Threading.Tasks;

using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Tracing;
using NorleRo.Types;

using LanmeDex;
using LanmeDex.Data;

using IxdaVel;
using IxdaVel.Types;
using IxdaVel.Driver;
using IxdaVel.Communication;
using IxdaVel.ProtocolFramework;

using DallaDex.Configuration.DeviceBuilders;
using static DallaDex.Classes.ConnectionEvent;
using DallaDex.Communication;

namespace DallaDex.Processing;

public class RFFirmwareUpdate : FirmwareUpdate
{
    private source connectionEvents = new();
    public override async Task<Failable> WriteFirmware(IEventSource source, IDeviceIdentifier identifier, GetFirmwareDelegate GetFirmware, ProgressSink progress)
    {
        var driverremote = (await Runtime.Registration.GetControlDevices())
                .SelectType<RFRemoteStick>()
                .FirstOrDefault();
        // Without a stick there is no route to the device, so the update fails before any
        // connection is made.
        if (driverremote == null) return new RemoteStickMissingException("UHF Updates require RF Remote stick");

        var proxyDoor = driverremote.GetProxyIdentifier(identifier);

        var driverConnection = await Runtime.DriverInput.Connect(driverremote, source);
        if (driverConnection.Failed) return driverConnection.Exception;
        ICommHandle commHandle = driverConnection.Value;

        connectionEvents.Broadcast(identifier, DeviceStatus.Reset);

        var rfProtocols = new RFProtcols();
        var connect = await new CollarUHFConnect().BootloaderConnect(proxyDoor, source).Invoke(commHandle);
        if (connect.Failed)
        {
            connectionEvents.Broadcast(identifier, DeviceStatus.ConnectionFailure);
            return connect.Exception;
        }

        connectionEvents.Broadcast(identifier, DeviceStatus.Busy);

        // Asks the bootloader for its identification parameter so the firmware can be checked
        // against the real device rather than the caller's identifier.
        var SoftwareIdentifierBytes = await rfProtocols.ReadParameter(SoftwareIdentifierBuilder.Identification.Serialize())
            .ExecuteRead(commHandle);
        if (SoftwareIdentifierBytes.Failed) return SoftwareIdentifierBytes.Exception;

        var deviceIdentifier = new SoftwareIdentifierBuilder().FromParameter(new ParameterList(SoftwareIdentifierBytes.Value, false));
        if (deviceIdentifier.Failed) return new Exception("Could not identify device for Firmware validation", deviceIdentifier.Exception);

        // Combines the proxy address with the identity just read, giving ValidateFirmware a device
        // it can match firmware against.
        var device = new DRANOVEXDevice(proxyDoor, deviceIdentifier.Value);
        var fwValidation = ValidateFirmware(GetFirmware, device);
        if (fwValidation.Failed) return fwValidation.Exception;

        // Validation runs before this erase, so a rejected image returns without touching the
        // installed firmware.
        var erase = await rfProtocols.EreaseFirmware(device).Execute(commHandle);
        if (erase.Failed) return erase.Exception;
        return await rfProtocols.WriteFirmware(fwValidation.Value, progress).Execute(commHandle);
    }
}
