/*
 * Holds a snapshot list produced by a getter and rebuilds it whenever the source signal fires. Its
 * own Changed signal fires only when the rebuilt list's selection differs from the previous one.
 */
namespace NorleRo.Reactive;
using Classes;
using Interfaces;

public class TransitiveChangeList<TType> : IChangeList<TType>
    where TType : IHasID
{
    public IReadOnlyList<TType> Value { get; private set; } = new List<TType>();

    public TType this[int index] => Value[index];

    public int Count => Value.Count;

    public ISignal Changed { get; }

    public TransitiveChangeList(Getter<IEnumerable<TType>> getter, ISignal changed)
    {
        // create the initial content list from the getter
        Value = getter().ToList();

        Selection current = Value.AsSelection();

        Changed = new TransitiveSignal(new Subscription(onNext =>
              // subscribe to the source changed signal
              changed.Subscribe(() =>
              {
                  // rebuild the content list from the getter
                  Value = getter().ToList();

                  Selection update = Value.AsSelection();

                  // Example: a source change that yields an equal selection notifies no one, yet
                  // Value is still replaced.
                  if (!current.IsEqualSelection(update))
                      // call event dispatcher
                      onNext();

                  // current advances on every rebuild, so the next comparison is against the
                  // latest list.
                  current = update;
              })));

        Changed.Subscribe(() => { });
    }

    public IEnumerator<TType> GetEnumerator() => Value.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
