/*
 * Extension helpers for binding providers. They select an entry found by lookup, set an entry by
 * ID through Set so listeners' Select calls are suppressed, and subscribe to list changes with an
 * immediate first callback.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.Bindings;

public static class BindingControllerExtensions {

    public static void Select<TType>(this IBindingProvider<TType> self, IEntry e) {
        if (self.Binding.TryGetID(e, out var entry)) self.Select(entry);
    }

    public static void SetID<TType>(this BindingProviderSource<TType> controller, IHasID id) {
        if(controller.Binding.TryGetID(id.ID,out var result))
            controller.Set(result);
    }

    public static IDisposable BindingChanged<TType>(this IBindingProvider<TType> self, Action<IEnumerable<IEntry<TType>>> onChanged) {

        // Subscribes first and then calls once with the current entries, so the caller sees the
        // present list without waiting for a change; disposing the returned handle ends the
        // subscription.
        var res = self.OnChanged(() => onChanged(self.Binding), true);
        onChanged(self.Binding);

        return res;
    }


    public static IDisposable BindingChanged(this IBindingProvider self, Action<IEnumerable<IEntry>> onChanged) {

        var res = self.OnChanged(() => onChanged(self.Binding), true);
        onChanged(self.Binding);

        return res;
    }
}
