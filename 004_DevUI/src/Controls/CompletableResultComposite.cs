/*
 * Keeps a list of completable results under a lock and re-checks the whole list each time any one
 * of them completes, raising its own Completed signal once every held result reports done.
 */
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.Controls
{
    /// <summary>
    /// Holds several results and signals Completed each time every held result has completed.
    /// </summary>
    public class CompletableResultComposite
    {
        private readonly List<ICompletableResult> items = new();
        private readonly Signal completed = new();

        public ISignal Completed => completed;

        public bool HasCompleted
        {
            // All is true on an empty list, so with nothing added or after Clear this reads true.
            get { lock (items) return items.All(i => i.HasCompleted); }
        }

        public void Add(ICompletableResult result)
        {
            lock (items) items.Add(result);
            // With results A and B, A completing finds B still open and stays silent; B completing
            // then finds both done and notifies.
            result.Completed.Subscribe(() =>
            {
                if (HasCompleted) completed.Notify();
            });
        }

        public void Clear()
        {
            lock (items) items.Clear();
        }
    }
}
