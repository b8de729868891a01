/*
 * Each helper runs an action once, on the control's next VisibleChanged or HandleCreated event. It
 * attaches a handler that calls the action and then disposes a holder, and the holder's disposal
 * detaches that same handler, so later events no longer reach it.
 */
using NorleRo.CleanUp;

namespace DevUI.Controls;

public static class ControlEventHandlerExtensions
{
    public static void WhenVisibilityChanged(this Control self, Action action)
    {
        var unsubscribe = new UniqueDisposable();

        EventHandler perform =(_,_) =>
        {
            action();
            unsubscribe.Dispose();
        };
        
        self.VisibleChanged += perform;

        unsubscribe.Value = Disposables.Do(() =>
            self.VisibleChanged -= perform);
    }
    public static void WhenHandleCreated(this Control self, Action action)
    {
        var unsubscribe = new UniqueDisposable();

        EventHandler perform =(_,_) =>
        {
            action();
            unsubscribe.Dispose();
        };
        
        self.HandleCreated += perform;

        unsubscribe.Value = Disposables.Do(() =>
            self.HandleCreated -= perform);
    }
}
