/*
 * Holds the currently selected device identifier and broadcasts each change to subscribers. Set
 * stores the value, pushes the caller and identifier through a subject, then raises the change
 * notification. IdentifiedDevice is a live view that re-reads Value on every access. TracedScope
 * overrides Set with an empty body, so its value stays at the constructor default and no
 * subscriber is notified.
 */
using System.Reactive.Linq;

using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

using LanmeDex;

namespace DevUI.Dependencies;

public class TracedScope : DeviceScope
{
    public override void Set(object caller, IDeviceIdentifier device)
    {
    }
}

public class DeviceScope : Changeable, IDeviceScope
{
    public IOptional<LanmeDex.DRANOVEXDevice> IdentifiedDevice { get; }
    public IDeviceIdentifier Value { get; private set; } 
    /// <summary>
    /// Defined needs both a real DRANOVEXDevice and an identifier that is not undefined.
    /// </summary>
    public virtual bool IsDefined => IdentifiedDevice.HasValue && !Value.IsUndefined();
    public IDeviceIdentifier DefaultDevice { get; init; } = DeviceIdentifier.UNDEFINED;
    private AwaitableSubject<(object caller, IDeviceIdentifier device)> subject = new ();
    public DeviceScope(IDeviceIdentifier defaultDevice)
    {
        Value = defaultDevice;
        // The optional keeps a reference to this scope, so HasValue and Value reflect every later
        // Set call.
        IdentifiedDevice = new optional(){ scope = this };
    }

    public DeviceScope()
        : this(DeviceIdentifier.UNDEFINED)
    { }
    public virtual void Set(object caller, IDeviceIdentifier device)
    {
        // Value is assigned before notifying, so observers that read the scope inside their
        // callback see the new identifier.
        Value = device;
        subject.OnNext((caller, device));
        NotifyChanged();
    }

    public IDisposable Subscribe(IObserver<IDeviceIdentifier> observer)
    {
        // Drops the caller and forwards only the identifier.
        return subject.Select(i => i.device).Subscribe(observer);
    }

    public IDisposable Subscribe(Action<object, IDeviceIdentifier> observer)
    {
        return subject.Subscribe(item => observer(item.caller, item.device));
    }

    class optional : IOptional<DRANOVEXDevice>
    {
        public IHasValue<IDeviceIdentifier> scope { init; get; }
        public bool HasValue 
        {
            get
            {
                // Only a DRANOVEXDevice that is not UNDEFINED counts; other identifier types report no
                // value.
                return scope.Value is DRANOVEXDevice device && !device.Equals(DRANOVEXDevice.UNDEFINED);
            }
        }
        public DRANOVEXDevice Value
        {
            get
            {
                // An identifier that is not a DRANOVEXDevice yields UNDEFINED instead of failing
                // the cast.
                if (scope.Value is not DRANOVEXDevice device) return DRANOVEXDevice.UNDEFINED;
                return device;
            }
        }
    }
}
