namespace IxdaVel.Driver;
using System;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Types;

/// <summary>
/// Provides a base Implementation for implemented ICommHandles for an easier establishment of communication-related duties,
/// such as timeouts. Will flag itself active once a function succeeds,
/// bevor implementing their respective communication methods.
/// Once an exception has been tossed, the ICommHandle will everytime inform the deriving class.
/// </summary>
public class ActivityHandle : CommHandleDecorator, IActivityHandle
{
    /// <summary>
    /// Does nothing here. Subclasses override it to record successful traffic.
    /// </summary>
    public virtual void FlagActive() { }

    public ActivityHandle(ICommHandle handle, HardwareIdentifier connectedDevice) : base(handle, connectedDevice) { }

    /// <summary>
    /// Handles permanent errors encountered on comm. Can be overriden.
    /// </summary>
    /// <param name="error">An error from the span of IxdaVel</param>
    protected virtual void OnError(Exception error) { }

    /// <summary>
    /// Flushing goes straight to the inner handle and neither flags activity nor reports errors.
    /// </summary>
    public override Task ReadFlush() => handle.ReadFlush();

    /// <summary> Proxifies ICommHandle.Receive </summary>
    public override Task<Failable<ByteArray>>   Receive(int cnt, string name, uint TimeoutMS = 0)  => invoke(() => handle.Receive(cnt, name, TimeoutMS), OnError);

    /// <summary> Proxifies ICommHandle.Receive </summary>
    public override Task<Failable<ByteArray>>   Receive(int cnt, uint TimeoutMS)  => invoke(() => handle.Receive(cnt, TimeoutMS), OnError);

    /// <summary> Proxifies ICommHandle.Send </summary>
    public override Task<Failable>              Send(ByteArray cmd)         => Send(cmd, "");
    /// <summary> Proxifies ICommHandle.Send </summary>
    public override Task<Failable>              Send(ByteArray cmd, string name) => invoke(() => handle.Send(cmd, name), OnError);

    /// <summary>
    /// Failed results go to the error handler, and every other result flags the handle as active.
    /// Exceptions thrown by the function propagate without reaching either.
    /// </summary>
    protected virtual async Task<TResult> invoke<TResult>(Getter<Task<TResult>> function, Action<Exception> errorhandler)
    {
        TResult res = await function();
        if (res is Failable failable && failable.Failed)
            errorhandler(failable.Exception);
        else
            FlagActive();
        return res;
    }
}
