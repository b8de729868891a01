/*
 * Implements the shared Send/Receive rules for device handles. Each call first checks IsOpen, then
 * hands the raw transfer to the subclass's write or read, optionally logs the bytes, and turns a
 * byte-count mismatch into a DeviceDriverException inside a Failable. Subclasses supply only
 * IsOpen, read, write and optionally disposeAction; timeouts are normalised here before read is
 * called.
 */
namespace IxdaVel.Driver;

using NorleRo.Classes;
using NorleRo.Types;

using System;
using System.Threading.Tasks;
using NorleRo.Interfaces;
using IxdaVel.Communication.ErrorHandling;

/// <summary>
/// Responsible for internal raw communication. Provides a base implementation for the ICommHandle interface.
/// Is enforcing proxy functionality to be only exposed through the corresponding ICommHandle interface.
/// </summary>
public abstract class CommHandleBase : ICommHandle
{
#region UTILS
    /// <summary>
    /// Taken from the logger configuration per instance; when false, neither transfers nor disposal
    /// are logged.
    /// </summary>
    internal bool DO_LOG { get; set; } = LoggerConfig.LogUSBCommunication;

    public CommHandleBase(HardwareIdentifier connected)
    {
        this.ConnectedDevice = connected;
        commName = $"{connected.CommIdentifier.CommType}";
    }
#endregion

/// <summary> Timeout when forcing communication <c>while handle.communicating</c> </summary>
    static private uint MinTimeoutPerByte = 1;
    /// <summary>
    /// Global switch: when true, every Receive on any handle waits up to one hour, whatever timeout
    /// was passed in.
    /// </summary>
    public static bool ForceWaitForResponse { get; set; } = false;

#region ICOMMHANDLE_PART
    public virtual CommIdentifier CommIdentifier => ConnectedDevice.CommIdentifier;
    public abstract bool IsOpen { get; }
    protected string commName { get; }
    public HardwareIdentifier ConnectedDevice { get; set; }
    public virtual Task ReadFlush() { return Task.CompletedTask; }
    public Task<Failable<ByteArray>> Receive(int cnt, uint TimeoutMS = 0) => Receive(cnt, "", TimeoutMS);
    public async Task<Failable<ByteArray>> Receive(int cnt, string name, uint TimeoutMS = 0)
    {
        if(!IsOpen) return new Failable<ByteArray>(new DeviceDriverException("Device not opened."));
        // Timeouts under 100 ms, including the default 0, are replaced by a size-based one; for
        // example, cnt 50 gives 50 * 1 + 100 = 150 ms.
        TimeoutMS = TimeoutMS < 100 ? minTimeout(cnt) : TimeoutMS;
        if(ForceWaitForResponse) TimeoutMS = (uint)TimeSpan.FromHours(1).TotalMilliseconds;
        var res = await read(cnt, TimeoutMS);
        // A failed read is passed on unchanged, so the subclass's own error reaches the caller.
        if(!res) return res;

        var val = res.Value;
        int length = val.Length;

        // Received data is logged before the length check, so a short read still shows up in the
        // log.
        if(length > 0) maybeLog("Rx", val, name);

        // Any count mismatch fails the whole call even though bytes were read, and those bytes are
        // not returned.
        if (length != cnt)
            return new Failable<ByteArray>(new DeviceDriverException($"Unexpected Data length [received: {length}, expected {cnt}]"));

        return res;

    }
    public async Task<Failable> Send(ByteArray msg, string name)
    {
        if(!IsOpen) return Failable.Error(new DeviceDriverException("Device not opened."));

        var res = await write(msg);
        if(!res) return res;

        var length = res.Value;
        // Tx is logged right after the write, even when fewer than msg.Length bytes went out.
        maybeLog("Tx", msg, name);

        if(length != msg.Length)
            return Failable.Error(new DeviceDriverException($"Unexpected Data length {length}/{msg.Length}"));

        return Failable.Ok();
    }
    public Task<Failable> Send(ByteArray msg) => Send(msg, "");
#endregion
#region OVERRIDABLE PLATFORM DEPENDENT COMMUNICATION PART
    /// <summary>
    /// Abstract raw send implementation.
    /// </summary>
    protected abstract Task<Failable<int>> write(ByteArray msg);

    /// <summary>
    /// Abstract raw recv implementation.
    /// </summary>
    protected abstract Task<Failable<ByteArray>> read(int cnt, uint TimoutMS);

    protected virtual void disposeAction() { }
#endregion

    /// <summary>
    /// Disposer that creates a debug log statement when disposing a CommHandle
    /// </summary>
    public void Dispose()
    {
        if(DO_LOG) Log.Debug($"Disposing CommHandle ({CommIdentifier})");
        // disposeAction runs whether or not logging is on; subclasses release their device there.
        disposeAction();
    }

#region LOG PART
    public static void LogTransfer(string comm, string direction, ByteArray data, string name)
    {
        int length = data.Length;
        // With a positive cap and longer data, only the byte count is logged; for example, cap 64
        // and a 200-byte packet log "[ 200 Bytes ]". The cap applies to Tx and Rx alike.
        bool DoCapTailTruncate = LoggerConfig.RxByteLogCap > 0 && length > LoggerConfig.RxByteLogCap;
        string trail = name != "" ? $" ({name})" : "";

        Log.Debug
        (
            DoCapTailTruncate
            ? ($"{comm} {direction}: " + $"[ {length} Bytes ] " + trail)
            : comm + " " + direction + ": " + data.ToString() + trail
        );
    }

    protected void maybeLog(string direction, ByteArray data, string name)
    {
        if (!DO_LOG) return;
        LogTransfer(commName, direction, data, name);
    }
#endregion

    private static IHasTimestamp Time = new Timed();
    /// <summary>
    /// Allows 1 ms per expected byte on top of a fixed 100 ms floor.
    /// </summary>
    protected static uint minTimeout(int cnt) => ((uint) (cnt)) * MinTimeoutPerByte + 100;
}
