/*
 * Picks a firmware flashing strategy from a device identifier and gives the strategies shared
 * steps: hardware lookup, identification, firmware validation and erase-then-write calls.
 * GetUpdater inspects the identifier and returns the matching subclass, whose WriteFirmware runs
 * the full sequence. Firmware is supplied through a delegate that receives the identified device,
 * so the image can be chosen or checked against what is actually connected. Write helpers wrap
 * their device calls in WithConnected, which calls BroadcastConnectionEvent on entry and again on
 * disposal.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

using LanmeDex;
using LanmeDex.FirmwareFiles;

using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Types;

using DallaDex.Classes;
using DallaDex.Configuration.DeviceBuilders;

namespace DallaDex.Processing;

public abstract class FirmwareUpdate : ContentLibraryRuntime
{
    /// <summary>
    /// Returns a validation result rather than firmware, so callers can reject an image with a
    /// message for the given device.
    /// </summary>
    public delegate Validation<Firmware> GetFirmwareDelegate(DRANOVEXDevice Device);

    public abstract Task<Failable> WriteFirmware(IEventSource source, IDeviceIdentifier identifier, GetFirmwareDelegate GetFirmware, ProgressSink progress);

    protected static Task<System.Collections.Generic.IReadOnlyList<ControlDevice>> UpdateControlDevices()
    {
        return Runtime.GetControlDevices();
    }
    protected static Task<Failable<HardwareIdentifier>> FindHardware(IDeviceIdentifier identifier) => Runtime.FindHardware(identifier);

    protected static Task<Failable<DRANOVEXDevice>> IdentifyConnectedDevice(HardwareIdentifier access)
        => Runtime.Identification.IdentifyConnectedDevice(access, null);

    public static Action<ConnectionEvent> BroadcastConnectionEvent(ConnectionEvent conectionEvent)
    {
        return _ => { };
    }

    /// <summary>
    /// Stops after a failed erase and returns its exception, so the write only runs on a
    /// successfully erased device.
    /// </summary>
    protected virtual async Task<Failable> EreaseAndUpdate(HardwareIdentifier device, DeviceFirmware firmware, ProgressSink progress)
    {
        using var _ = WithConnected(device);

        var ereaseResult = await HardwareDeviceAccess.Call(device, api => api.EreaseFirmware(device));
        if (ereaseResult.Failed) return ereaseResult.Exception;

        return await HardwareDeviceAccess.Call(device, api => api.WriteFirmware(device, firmware, progress));
    }


    /// <summary>
    /// Writes without erasing first; use EreaseAndUpdate when the target needs an erase.
    /// </summary>
    protected virtual async Task<Failable> Update(HardwareIdentifier device, DeviceFirmware firmware, ProgressSink progress)
    {
        using var _ = WithConnected(device);

        return await HardwareDeviceAccess.Call(device, api => api.WriteFirmware(device, firmware, progress));
    }


    /// <summary>
    /// The returned object must be disposed to make the second call; callers hold it with a using
    /// declaration for the whole operation.
    /// </summary>
    protected IDisposable WithConnected(HardwareIdentifier device)
    {
        BroadcastConnectionEvent(new ConnectionEvent(device, DeviceStatus.Busy));
        return NorleRo.CleanUp.Disposables.Do(() =>
        {
            BroadcastConnectionEvent(new ConnectionEvent(device, DeviceStatus.Busy));
        });
    }

    /// <summary>
    /// Wraps an already chosen image in a delegate that ignores the device, so it still passes
    /// through the subclass's ValidateFirmware step.
    /// </summary>
    public Task<Failable> WriteFirmware(IEventSource source, IDeviceIdentifier identifier, Firmware Prevalidated, ProgressSink progress)
        => WriteFirmware(source, identifier, _ => Prevalidated, progress);

    /// <summary>
    /// Order matters: identifiers that must connect are decided by comm type first, so only UHF or
    /// BLE links are accepted there even for terminals. Otherwise terminals win over the USB collar
    /// check. A returned exception becomes the failed result.
    /// </summary>
    public static Failable<FirmwareUpdate> GetUpdater(IDeviceIdentifier identifier)
    {
        if (identifier.MustConnect())
        {
            return identifier.CommType switch
            {
                CommType.UHF => new RFFirmwareUpdate(),
                CommType.BLE => new BLEFirmwareUpdate(),
                _ => new NotSupportedException($"Flash Firmware not supported for {identifier}"),
            };
        }
        if (identifier.IsTerminalDevice())
        {
            return new TerminalFirmwareUpdate();
        }
        if (identifier.CommType == CommType.USB && identifier.IsCollarDevice())
        {
            return new USBCollarFirmwareUpdate();
        }
        return new NotSupportedException($"Flash Firmware not supported for {identifier}");
    }

    /// <summary>
    /// Turns a failed delegate validation into a ValidationException.Firmware that carries the
    /// delegate's message.
    /// </summary>
    protected Failable<DeviceFirmware> ValidateFirmware(GetFirmwareDelegate GetFirmware, DRANOVEXDevice device)
    {
        var fwValidation = GetFirmware(device);

        if (fwValidation.Failed(out var message))
        {
            return new ValidationException.Firmware(message);
        }

        return fwValidation.Value;
    }
}
