/*
 * Gives ComponentBinding, a Changeable, two helpers: NotifyOnExit wraps its NotifyChanged in a
 * disposable, and NotifyNowAndOnExit also calls NotifyChanged at once.
 */
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace FrontEnd.Razor.Base;

public class ComponentBinding : Changeable { }

public static class ComponentBindingExtension {

    public static IDisposable NotifyOnExit (this ComponentBinding self) {
        return Disposables.Do(self.NotifyChanged);
    }
    public static IDisposable NotifyNowAndOnExit (this ComponentBinding self) {
        self.NotifyChanged();
        return self.NotifyOnExit();
    }

}
