/*
 * Serializes use of a shared communication channel. CreateCommHandle opens a driver connection for
 * a CommIdentifier that is not yet in use. Later requests for the same identifier are queued as
 * WaitingDevice entries instead of opening it again. Each handle given out is a
 * ConnectedCommHandle wrapper whose Disconnect callback runs disconnect, which passes the same
 * driver handle, newly wrapped, to the next waiter with that identifier. Only when no waiter
 * remains is the identifier dropped from openHandles and the driver handle disposed.
 * CommHandleWaitToken is the meeting point between a blocked request and the disconnect that later
 * wakes it.
 */
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver.Classes;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;


namespace IxdaVel.Driver.CommDispatcher;

/// <summary>
/// One-shot hand-off slot: a waiting caller blocks in WaitForHandle until Activate or Cancel sets
/// the signal or its cancel request fires, and that first wake-up marks it Signaled for good.
/// </summary>
internal sealed class CommHandleWaitToken
{
    /// <summary>
    /// Set once the waiting task has woken; from then on Activate disposes incoming handles instead
    /// of storing them, so a late hand-off is not left open.
    /// </summary>
    public bool Signaled { get; private set; }
    
    private ManualResetEventSlim signal = new ManualResetEventSlim();
    private readonly ICancelRequest cancel;
    


    /// <summary>
    /// Stays empty until Activate or Cancel stores a result; WaitForHandle reads it only after the
    /// signal.
    /// </summary>
    private IOptional<Failable<ICommHandle>> maybeResult { get; set; } = Optional<Failable<ICommHandle>>.Empty;

    public CommHandleWaitToken( ICancelRequest cancel, IDeviceIdentifier logID )
    {
        this.cancel = cancel;
    }

    public Task<Failable<ICommHandle>> WaitForHandle()
    {
        return Task.Run( async () =>
        {
            // With an event-style cancel request the wait blocks until a hand-off sets the signal
            // or the change callback sets it on cancellation; otherwise the loop polls the cancel
            // flag every 200 ms.
            if ( cancel is ICancelEvent _ev )
            {
                _ev.OnChanged(() =>
                {
                    if ( _ev.CancelationRequested ) signal.Set();
                }, true);

                signal.Wait();
            }
            else
            {
                while( !cancel.CancelationRequested && !signal.IsSet )
                {
                    if ( !signal.IsSet )
                    {
                        signal.Wait( TimeSpan.FromMilliseconds( 200 ) );
                    }
                }
            }

            Signaled = true;

            if ( maybeResult.HasValue )
            {
                var result = maybeResult.Value;
                if ( result.HasValue )
                {
                    // A handle that arrived while cancellation was also requested is disposed
                    // here, since no caller will receive it.
                    if ( cancel.CancelationRequested )
                    {
                        result.Value.Dispose();
                        return CanceledException;
                    }

                    return new Failable<ICommHandle>( result.Value );
                }
            }

            // A stored result that holds no handle is not returned as is; this line builds the
            // error from the cancel state instead.
            return new Failable<ICommHandle>( cancel?.CancelationRequested == true ? CanceledException : new InvalidOperationException( "No CommHandle present." ) );
        } );
    }

    /// <summary>
    /// Called from disconnect with a newly wrapped handle; if the waiter already woke through
    /// timeout or cancellation, the handle is disposed instead of stored.
    /// </summary>
    public void Activate( ICommHandle handle )
    {
        if ( Signaled )
        {
            handle.Dispose();
        }
        else
        {
            maybeResult = Optional.Set(new Failable<ICommHandle>( handle ));
            signal.Set();
        }
    }

    private Exception CanceledException => new OperationCanceledException("Operation has been canceled.");

    public void Cancel()
    {
        Cancel(CanceledException);
    }

    /// <summary>
    /// Stores a failed result and wakes the waiter; a waiter that has already returned is
    /// unaffected.
    /// </summary>
    public void Cancel( Exception exception)
    {
        maybeResult = Optional.Set(new Failable<ICommHandle>( exception ));
        signal.Set();
    }
}

/// <summary>
/// Queue entry pairing the requested device with the token its blocked request waits on; disconnect
/// matches entries by the device's CommIdentifier.
/// </summary>
internal sealed class WaitingDevice
{
    public HardwareIdentifier Identifier { get; }
    public CommHandleWaitToken Token { get; }
    public ICancelRequest Cancelation { get; }

    public WaitingDevice(HardwareIdentifier identifier, CommHandleWaitToken token, ICancelRequest cancel)
    {
        Identifier = identifier; Token = token; Cancelation = cancel;
    }
}

public class ParallelDispatcher : ICommDispatcher
{
    private readonly ICommDriver driver;

    /// <summary>
    /// Identifiers currently held by a caller; the list is also the monitor object guarding the
    /// open-or-wait decision in CreateCommHandle and the hand-off in disconnect.
    /// </summary>
    private readonly List<CommIdentifier> openHandles = new List<CommIdentifier>();

    private readonly List<WaitingDevice> waitingTasks = new List<WaitingDevice>();

    private readonly object waiterLock = new object();

    public ParallelDispatcher(ICommDriver driver)
    {
        this.driver = driver;
    }

    public Task<Failable<ICommHandle>> CreateCommHandle( HardwareIdentifier deviceIdentifier, ICancelRequest cancel)
    {
        return Task.Run(() =>
        {
            try
            {
                // Holding the monitor across the whole check-then-open step keeps two requests for
                // the same identifier from both opening the driver connection.
                Monitor.Enter(openHandles);

                var identifier = deviceIdentifier.CommIdentifier;

                if ( openHandles.Contains(identifier) )
                {
                    Log.Debug($"{identifier} is busy. {deviceIdentifier} is waiting for Communication Handle");
                    var waitToken = new CommHandleWaitToken(cancel, deviceIdentifier);
                    var device = new WaitingDevice(deviceIdentifier, waitToken, cancel);

                    lock (waiterLock)
                        waitingTasks.Add(device);

                    // The monitor is released right away because the waiting task is returned, not
                    // awaited; Task.Run unwraps it, so the caller gets the handle once disconnect
                    // activates the token, or an error once cancellation ends the wait.
                    return waitToken.WaitForHandle();
                }

                var createdHandle = openConnection(deviceIdentifier);
                // Failed opens are not recorded, so the next request tries the driver again.
                if (createdHandle.Success)
                {
                    openHandles.Add(identifier);
                }
            
                return Task.FromResult( createdHandle );
            }
            finally
            {
                Monitor.Exit(openHandles);
            }
        });
    }

    /// <summary>
    /// Every hand-off gets a new wrapper around the same driver handle, so each holder's Disconnect
    /// routes back to disconnect with the original handle and identifier.
    /// </summary>
    private ICommHandle dispatchHandle( ICommHandle handle , CommIdentifier comm)
    {
        var connected = new ConnectedCommHandle( handle ).Named("Dispatcher: FTDI/USB" );
        connected.Disconnect = () => disconnect( handle, comm);
        return connected;
    }

    private Failable<ICommHandle> openConnection(HardwareIdentifier id)
    {
        var result = driver.OpenCommunication(id.CommIdentifier);

        if (!result)
        {
            return result;
        }

        // Handles derived from CommHandleBase are tagged with the full HardwareIdentifier, not
        // just the CommIdentifier passed to the driver.
        if (result.Value is CommHandleBase baseHandle)
        {
            baseHandle.ConnectedDevice = id;
        }

        return Failable.Ok(
            dispatchHandle(result.Value, id.CommIdentifier)
        );
    }

    private void disconnect(ICommHandle connectedHandle, CommIdentifier comm )
    {
        try
        {
            Monitor.Enter(openHandles);

            // Example: A holds identifier X while B and C wait on it. A's Disconnect removes B's
            // entry and activates B with a new wrapper, leaving X in openHandles. B's Disconnect
            // does the same for C. C's Disconnect finds no waiter, so X is removed and the driver
            // handle disposed.
            while ( waitingTasks.TryGet(wait => wait.Identifier.CommIdentifier.Equals(comm),
                        out var nextWaitToken) )
            {
                waitingTasks.Remove(nextWaitToken);

                // This happens if we are running at the "same time as the task times out".
                // The token might already be signaled, and trying to signal it again will
                // result in a non-closed BT device elsewhere. So if it happens, just drop
                // the connection. 

                if (nextWaitToken.Token.Signaled) continue;
                
                // The previous cycle closed, there is a task waiting for it.
                // So just dispatch the handle and return. The openHandle-list is not
                // sensible, because we just reassigned the next waiting CommHandle with
                // the same CommID.
                var newCommHandle = dispatchHandle( connectedHandle, comm );
                nextWaitToken.Token.Activate(newCommHandle);
                return;
            }

            openHandles.Remove(comm);
            connectedHandle.Dispose();
        }
        finally
        {
            Monitor.Exit(openHandles);
        }
    }
}
