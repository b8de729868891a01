/*
 * Flashes terminal devices, or a file-backed simulator. Real hardware must already be in
 * bootloader mode. The device is identified if needed, the firmware is validated, erased unless
 * told to skip, and written.
 */
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using NorleRo.Interfaces;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

using LanmeDex;
using LanmeDex.Data;
using LanmeDex.FirmwareFiles;

using IxdaVel;
using IxdaVel.Types;
using IxdaVel.Driver;
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.ProtocolFramework;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Communication;

namespace DallaDex.Processing;

public class TerminalFirmwareUpdate : FirmwareUpdate
{
    public override Task<Failable> WriteFirmware(IEventSource source, IDeviceIdentifier identifier, GetFirmwareDelegate GetFirmware, ProgressSink progress)
    {
        // The interface entry point always erases; pass skipErease through the other overload to
        // avoid that.
        return WriteFirmware(source, identifier, GetFirmware, progress, false);
    }

    public async Task<Failable> WriteFirmware(IEventSource source, IDeviceIdentifier identifier, GetFirmwareDelegate GetFirmware, ProgressSink progress, bool skipErease)
    {
        // An identifier that is already hardware is used directly; otherwise it is looked up
        // first.
        var hardware = identifier as HardwareIdentifier;
        if (hardware == null)
        {
            hardware = await FindHardware(identifier);
        }

        // File devices take their firmware straight from the delegate, without ValidateFirmware,
        // and are written with Update, which does not erase.
        if (identifier.CommType == CommType.File)
        {
            if (identifier is not DRANOVEXDevice deviceSimulator) return new ConnectCommException(identifier, "Unknown device");
            var fwSim = GetFirmware(deviceSimulator);
            if (fwSim.Failed(out var messageSim)) return new Exception(messageSim);

            return await Update(hardware, fwSim.Value, progress);
        }
        else if (!BootloaderIdentification.IsInBootloader(hardware.CommIdentifier))
        {
            return new ConnectCommException(hardware, $"{hardware} must be restarted in bootloader mode");
        }
        // Identification only runs when the hardware object is not already a DRANOVEXDevice,
        // sparing a round trip to the device.
        var device = hardware as DRANOVEXDevice;
        if (device == null)
        {
            device = await IdentifyConnectedDevice(hardware);
        }

        // Held until the method returns, so validation, erase and write all run inside the
        // connected bracket.
        using var _ = WithConnected(hardware);

        var fwValidation = ValidateFirmware(GetFirmware, device);
        if (fwValidation.Failed) return fwValidation;

        if (skipErease)
        {
            // Skip erase step - device is already in bootloader mode after driver reset
            // Just write the firmware directly
        }
        else
        {
            var ereaseResult = await HardwareDeviceAccess.Call(hardware, api => api.EreaseFirmware(hardware));
            if (ereaseResult.Failed) return ereaseResult.Exception;
        }

        return await HardwareDeviceAccess.Call(hardware, api => api.WriteFirmware(hardware, fwValidation, progress));
    }
}
