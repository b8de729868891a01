/*
 * Turns a connected hardware identifier into a DRANOVEXDevice, answering from the device cache
 * when it can and otherwise building the device over a fresh device access. Builds go through the
 * solution builders when they accept the hardware and through IdentificationBuilder otherwise. The
 * result must pass AllowedDevices before it is cached and returned.
 */
using System;
using System.Threading.Tasks;
using DallaDex.Configuration;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.Qualifiers;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Devices;

public sealed class DeviceIdentification : IDeviceIdentification {

    public DeviceCache DeviceCache { get; } = new DeviceCache();

    private IDeviceBuilder IdentificationBuilders { get; set; } = new IdentificationBuilder();

    /// <summary>
    /// This has no default value, so it must be assigned before IdentifyConnectedDevice runs.
    /// </summary>
    public SolutionBuilder SolutionBuilders { get; set; }

    /// <summary>
    /// The default accepts every device.
    /// </summary>
    public Predicate<DRANOVEXDevice> AllowedDevices {
        get;
        set;
    } = (DRANOVEXDevice d) => true;

    public bool IsCached(IDeviceIdentifier identifier, out DRANOVEXDevice device) {
        device = null;
        // A DeviceID of 0 never counts as cached, so such a device is always identified again.
        if (identifier.DeviceID == 0) {
            return false;
        }

        // A cached device counts only when its DeviceID matches the identifier's, so a different
        // device stored under the same key forces a rebuild.
        if (this.DeviceCache.TryGet(identifier, out device) && device.DeviceID == identifier.DeviceID) {
            return true;
        }

        // The lookup by comm identifier also sees the latest update kept in the cache's
        // lastRFUpdate slot.
        if (identifier is HardwareIdentifier hard && DeviceCache.TryGet(hard.CommIdentifier, out device) && device.DeviceID == identifier.DeviceID) {
            return true;
        }
        return false;
    }

    public async Task<Failable<DRANOVEXDevice>> IdentifyConnectedDevice(HardwareIdentifier connected, IEventSource cancelation = null) {
        if (this.IsCached(connected, out DRANOVEXDevice value)) {
            return (Failable<DRANOVEXDevice>)value;
        }

        // A pending bootloader fails at once, without contacting the device.
        if (connected is PendingBootloader) {
            return (Failable<DRANOVEXDevice>)new Exception($"Bootloader is requested for {connected}");
        }


        // Without a cancellation source a new event source is created, and the device is wrapped
        // as unregistered because its identity is not yet known.
        var access = new DeviceAccess(cancelation ?? IEventSource.Create(""), new UnregistratedDevice(connected));
        using var _ = Trace.StartActivity(access, $"{connected.CommIdentifier} Identification");

        Failable<DRANOVEXDevice> failable;
        if (this.SolutionBuilders.CanBuild(connected)) {
            failable = await this.SolutionBuilders.BuildDevice(access);
        }
        else {
            failable = await this.IdentificationBuilders.BuildDevice(access);
        }



        if (failable.Failed) {
            return (Failable<DRANOVEXDevice>)failable.Exception;
        }

        // A rejected device is not cached, so each later call builds it again.
        if (!this.AllowedDevices(failable.Value)) {
            return (Failable<DRANOVEXDevice>)new Exception($"Invalid Hardware {failable.Value}");
        }
        this.DeviceCache.Update(failable.Value);
        return failable;
    }

}
