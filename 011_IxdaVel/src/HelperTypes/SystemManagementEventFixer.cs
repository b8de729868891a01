using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using System.Linq;

namespace IxdaVel.HelperTypes;

using NorleRo.Classes;
using NorleRo.Interfaces;

/// <summary>
/// WMI management queries trigger driver load and might cause Synenex Devices to be invocable only from SystemManagement related ways.
/// </summary>
public class SystemManagementEventFixer<T>
{
    private List<T> Current = new List<T>();
    private Timed lastChangedCall = new Timed();
    readonly private Func<IEnumerable<T>> wrapper;
    readonly private Action notifyChanged;
    readonly private NorleRo.Classes.ChangeTracker.Enumerable<T> tracker;
    bool taskRunning;
    bool manualSet;
    TimeSpan SerialDelay = TimeSpan.FromMilliseconds(50);
    public SystemManagementEventFixer(Func<IEnumerable<T>> callWrapper, Func<T, int> idSelector, Action notifyChanged)
    {
        tracker = NorleRo.Classes.ChangeTracker.Create(idSelector);
        this.wrapper = callWrapper;
        this.notifyChanged = notifyChanged;
    }

    /// <summary>
    /// Asynchronously fetches the current list of items. Calling twice in a short perdiod will delay both runs to minimize disk access.
    /// </summary>
    public Task<List<T>> FetchAsync()
    {
        return Task.Run(async () =>
        {
            // Waits until no call has been recorded within the last 50 ms, polling every 100 ms,
            // so that close calls are spread out instead of querying back to back.
            while (lastChangedCall.IsMoreRecentThan(SerialDelay))
                await Task.Delay(100);
            lastChangedCall = DateTime.Now;
            return wrapper().ToList();
        });
    }


    /// <summary>
    /// Returns the cached list immediately and refreshes it in the background. The first call
    /// returns an empty list.
    /// </summary>
    public List<T> Fetch()
    {
        // After a background refresh reports a change, the next call returns that list once
        // without starting another refresh. This stops the change notification from triggering a
        // new scan in a loop.
        if (manualSet)
        {
            manualSet = false;
            return Current;
        }

        if (taskRunning)
        {
            // Each call made while a refresh is pending pushes the start of that refresh back by
            // resetting the debounce timestamp.
            lastChangedCall = DateTime.Now;
            return Current;
        }

        taskRunning = true;

        Task.Run(async () =>
        {
            while (lastChangedCall.IsMoreRecentThan(SerialDelay))
                await Task.Delay(100);
            try
            {
                Current = wrapper().ToList();
            }
            finally
            {
                taskRunning = false;
            }

            // The callback runs only when the tracker, which compares items by the id selector,
            // sees a different set than before.
            if (tracker.AssertChanged(Current))
            {
                manualSet = true;
                notifyChanged();
            }
        });

        return Current;
    }
}
