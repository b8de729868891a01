/*
 * Keeps a list of ID-bearing items together with a selected-item bus. After each list change, an
 * empty list sets the selection to emptyValue, and a list that no longer holds the selected ID
 * selects its first item. A source list can drive the contents through UpdateSource.
 */
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Reactive;

public class Channel<TValue> : ObservableList<TValue>, IChannel<TValue> where TValue : IHasID
{
    private readonly Bus<TValue> selected;

    public IBus<TValue> Selected => selected;

    public string Name { get; set; } = $"{nameof(TValue)} Channel";

    public Channel(TValue emptyValue)
    {
        selected = new Bus<TValue>(emptyValue);

        this.Subscribe(list =>
        {
            if (list.Empty())
                selected.Set(emptyValue);
            else
            {
                if (!list.ContainsID(selected.Value, out _))
                    selected.Set(list[0]);
            }
        });
    }

    public Channel(TValue emptyValue, IObservableList<TValue> source) : this(emptyValue)
    {
        source.Subscribe(UpdateSource);
    }

    public void Refresh()
    {
        // Re-announces the current items without replacing them, which reruns the selection check.
        NotifyChanged();
    }
}
