/*
 * Couples a device with a cancellation scope: an access built from an event source registers
 * itself with that source and forwards AddCancelation and Cancel to it, while an access built
 * without a source keeps its own CancelationComposite. AccessDevice uses this to derive an access
 * for another device that shares the caller's cancellation.
 */
using System;
using System.Linq;

using IxdaVel.API;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing;


/// <summary>
/// The interface for device access. Provides device identification as well as cancelable workflow.
/// </summary>
public interface IDeviceAccess : IEventSource, IEntry, IHasID, IScope, IMayHaveName, ICancelation
{
    DRANOVEXDevice Device { get; }
    void SetHardware(DRANOVEXDevice mutation);

    public static IDeviceAccess Create(DRANOVEXDevice device) =>
        new DeviceAccess(IEventSource.Create(""), device);

    public static IDeviceAccess Create(HardwareIdentifier device) =>
        new DeviceAccess(IEventSource.Create(""), new UnregistratedDevice(device));
}


/// <summary>
/// A traced access to a device. 
/// Shares the cancelation of the source it was created from. 
/// </summary>
[System.Diagnostics.DebuggerDisplay("{Device}")]
public class DeviceAccess : Traceable, IDeviceAccess, ICancelation
{
    private readonly IEventSource source;

    public DRANOVEXDevice Device { get; set; }
    public bool CancelationRequested { get; set; }


    internal CancelationComposite cancelation = new();

    /// <summary>
    /// With source left null, AddCancelation and Cancel work on the local composite.
    /// </summary>
    public DeviceAccess(DRANOVEXDevice Device) : base() {
        this.Device = Device;
    }

    public DeviceAccess(IEventSource source, DRANOVEXDevice device) : base(source) 
    {
        this.source = source;
        Device = device;


        source.AddCancelation(this, 
                              out var disposeSource);
        this.AddCancelation(source, 
                            out var disposeCancelation);
    }

    /// <summary>
    /// Without a source, a cancelable added after CancelationRequested is set is cancelled at once
    /// and gets a no-op dispose action; otherwise it joins the composite, whose dispose action is
    /// handed back.
    /// </summary>
    public virtual void AddCancelation(ICanCancel other, out Action disposeCancelation)
    {
        if (source is not null) {
            source.AddCancelation(other, out disposeCancelation);
            return;
        }

        disposeCancelation = () => { };

        if (CancelationRequested) {
            other.Cancel();
            return;
        }

        cancelation.AddCancelation(other, 
                                   out disposeCancelation);
    }

    public virtual void Cancel()
    {
        if (source is not null) {
            source.Cancel();
            return;
        }

        cancelation.Cancel();
    }

    public void SetHardware(DRANOVEXDevice mutation) => Device = mutation;

}

public static class CrappyAccessBusExtension
{
    /// <summary>
    /// The new access uses self as its source, so its Cancel is forwarded to self and it is
    /// registered in self's cancellation.
    /// </summary>
    public static IDeviceAccess AccessDevice(this IDeviceAccess self, DRANOVEXDevice changeDevice) => 
        new DeviceAccess(self, 
                         changeDevice);

    public static void Notify(this IDeviceAccess self, string msg) { }
}
