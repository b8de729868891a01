/*
 * Extension methods that keep a processing panel visible while device access tasks run. Each panel
 * gets a shared counter, held in a weak table so the entry does not keep the panel alive. ShowTask
 * raises the counter for each task and hides the panel when the last result arrives, one second
 * later if that result is false. The TrackTasks overloads subscribe ShowTask to the tasks started
 * by one or more launchers.
 */
using IDeviceAccessTask = DallaDex.Processing.IDeviceAccessTask;
using DallaDex.Communication;
using DallaDex.Processing;
using NorleRo.CleanUp;
using NorleRo.Helpers;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Threading;
using System.Runtime.CompilerServices;

namespace DevUI.UserControls;

using GUI_Elements;

public static class ProcessingPanelExtensions
{
    private static readonly ConditionalWeakTable<IProcessingPanel, StrongBox<int>> ActiveTaskCounts = new();
    public static void ShowTask(this IProcessingPanel self, IDeviceAccessTask task, bool toogleVisibility = true)
    {
        var activeCount = ActiveTaskCounts.GetOrCreateValue(self);
        if (toogleVisibility)
        {
            // Interlocked keeps the count right if results arrive concurrently; with two
            // overlapping tasks the count reaches 2, and only the second result hides the panel.
            System.Threading.Interlocked.Increment(ref activeCount.Value);
            self.IsVisible(true);
        }
        var delay = TimeSpan.FromSeconds(1);
        task.OnResult(async result =>
        {
            if (!result)
                await Timers.WaitAsync(delay);
            if (toogleVisibility && System.Threading.Interlocked.Decrement(ref activeCount.Value) == 0)
                self.IsVisible(false);
        });
    }

    public static (IDisposable, Action) TrackTasks(this IProcessingPanel self,
        params IDeviceAccessControl[] launchers)
    {
        var launcher = new DeviceAccessTracker();
        launchers.ForEach(launcher.Add);
        var tracker = new CompletableTracker<IDeviceAccessTask>();
        var disposable = Disposables.Collect(
            launcher.StartedTasks.Subscribe(tracker.Add),
            TrackTasks(self, launcher),
            tracker
        );

        // The returned action cancels every task the tracker still holds as active.
        return (disposable, () => tracker.Active.ForEach(t => t.Cancel()));
    }

    public static IDisposable TrackTasks(this IProcessingPanel self, IDeviceAccessControl launcher,
        bool toogleVisibility = true)
    {
        // With toggling, the panel starts hidden until a task appears; without it, the panel stays
        // visible.
        if (toogleVisibility)
            self.IsVisible(false);
        else
            self.IsVisible(true);
        return launcher.StartedTasks.Subscribe(task => self.ShowTask(task, toogleVisibility));
    }

    public static IDisposable TrackTasks(this IHasProcessingPanel self, IDeviceAccessControl launcher,
        bool toogleVisibility = true) => self.Processing.TrackTasks(launcher, toogleVisibility);
}
