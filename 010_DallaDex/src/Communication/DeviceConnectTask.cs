using System.Reactive.Subjects;

using DallaDex.Processing;

using IxdaVel;
using IxdaVel.Types;

using NorleRo.Interfaces;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Types;
using System;

namespace DallaDex.Communication;

/// <summary>
/// Tracks and tries to inform user about connect device task<br/> <br/>
/// -Can track success/failure of task.<br/>
/// -Custom predicate to filter which connect/disconnect events are reported<br/>
/// </summary>
public class DeviceConnectTask : DisposableObject
{
    public enum State
    {
        Connecting,
        Connected,
        Disconnected,
        DisconnetedWithErrors,
        DisconnectedNoRF
    }
    /// <summary>
    /// Observable containing the current state of connecting/connected to a device.
    /// </summary>
    public IObservable<State> ConnectState { get; }
    /// <summary>
    /// controls which DeviceConnectEvent will be tracked. By default only data devices are tracked
    /// </summary>
    public Predicate<DeviceConnectionEvent> TrackPredicate { get; init; } = (ev) => ev.Device.CommType == CommType.DATA;

    /// <summary>
    /// creates a task tracker for a given task.
    /// Once the task completes connecting is evaluated as false
    /// </summary>
    public DeviceConnectTask(IDeviceAccessTask task)
    {
        // A replay of 1 gives late subscribers the current state at once.
        this.ConnectState = new ReplaySubject<State>(1).GetOnNext(out var notify);

        notify(State.Connecting);

        // Success means the connect task has ended, so the state falls back to Disconnected, not
        // Connected.
        IDisposable success = task.OnSuccess(
            () => notify(State.Disconnected)
          );

        IDisposable error = task.Exceptions.Subscribe(err =>
        {
            // A missing remote stick is reported apart from other errors, so the user can be told
            // what is wrong.
            var state = err is RemoteStickMissingException ? State.DisconnectedNoRF : State.DisconnetedWithErrors;
            notify(state);
        });

        // TrackPredicate is read on each event, so a value set with init is used by this subscription.
        IDisposable watch = DriverAPI.Handle.ConnectionEvents.WherePredicate(ev => TrackPredicate(ev)).Subscribe(e =>
        {
            // A disconnect is shown as Connecting, because the task is still trying to connect.
            if (e.Status == DeviceStatus.Disconnected) notify(State.Connecting);
            else if (e.Status == DeviceStatus.Connected) notify(State.Connected);
        });

        (Disposables.Collect(success, error), watch).DisposeWith(this);
    }
}
