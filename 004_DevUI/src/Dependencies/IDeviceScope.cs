/*
 * Defines the device-scope contract and helpers that turn scope changes into simpler callbacks.
 * Reset is a default method that sets the identifier to UNDEFINED. The extensions ignore the
 * identifier pushed by Set. Instead they re-read the scope's state when notified, so they report
 * what IdentifiedDevice or IsDefined say at that moment.
 */
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

using LanmeDex;
using DevUI.InvocationService;
using DevUI.WinForms;
using NorleRo.Reflexion;

namespace DevUI.Dependencies;

public interface IDeviceScope : ICanChange<IDeviceIdentifier>, IHasValue<NorleRo.Types.IDeviceIdentifier>
{
    bool IsDefined { get; }
    IOptional<LanmeDex.DRANOVEXDevice> IdentifiedDevice { get; }
    void Set(object caller, IDeviceIdentifier device);
    void Reset(object caller) => Set(caller, DeviceIdentifier.UNDEFINED);
    IDisposable Subscribe(Action<object, IDeviceIdentifier> observer);
}

public static class IDeviceScopeExtensions
{
    public static IDisposable SubscribeRegistrationState(this IDeviceScope self, Action<bool> isRegistrated)
    {
        return self.Subscribe(_ => isRegistrated(self.IdentifiedDevice.HasValue));
    }

    public static IDisposable SubscribeIdentified(this IDeviceScope self, Action<DRANOVEXDevice> handler)
    {
        return self.Subscribe(_ => self.IdentifiedDevice.OnValue(handler));
    } 

    public static  bool IsAvailable(this IDeviceScope self, out IDeviceIdentifier device)
    {
        // The identifier is handed out even when the scope is not defined, so callers must check
        // the returned flag.
        device = self.Value;
        return self.IsDefined;
    }

    public static bool IsNotAvailable(this IDeviceScope self, out IDeviceIdentifier device)
    {
        return !self.IsAvailable(out device);
    }

    public static bool HasNoDevice(this IScopeDependency self, out IDeviceIdentifier device)
    {
        return self.Scope.IsNotAvailable(out device);
    }

    public static IDisposable EnabledOnValidScope(this IDeviceScope self, params IButton[] buttons)
    {
        return buttons.Select((IButton button) =>
        {
            // Buttons are updated only when Changed fires, so their state is not set at
            // subscription time.
            return self.Changed.Subscribe(() =>
            {
                button.IsEnabled = self.IsDefined;
            });
        }).Collect();
    }
}
