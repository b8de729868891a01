/*
 * Defines the building blocks of device access tasks. The two delegates describe work that
 * receives an IDeviceAccessControl and returns a Failable, with or without a result.
 * IDeviceAccessTask adds info messages, exceptions, running state, restart and kill. A launcher
 * publishes the tasks it starts, a tracker can kill running tasks, and IDeviceAccessor reports
 * device accesses as an observable.
 */
using DynamicData;
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.DeviceConfiguration;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public delegate Task<Failable> DeviceAccessDelegate(IDeviceAccessControl control);

    public delegate Task<Failable<TResult>> DeviceAccessDelegate<TResult>(IDeviceAccessControl control);

    public interface IDeviceAccessTask : Processing.IDeviceAccessTask, ICompletableResult, ICompletable, IHasResult, IHasName, IDisposable {
        public IObservable<string> Info { get; }

        public IObservable<Exception> Exceptions { get; }

        public bool IsRunning { get; }

        public bool CanRestart { get; }

        public void Restart();

        public void Kill();
    }

    public interface IDeviceAccessTaskLauncher : IDeviceAccessControl
    {
        public IObservable<IDeviceAccessTask> StartedTasks { get; }
    }

    public interface IDeviceAccessTracker : IListToken<IDeviceAccessTaskLauncher>
    {
        public void KillRunningTasks();
    }

    public interface IDeviceAccessor
    {
        public IObservable<DeviceAccess> Accessed { get; }
    }
}
