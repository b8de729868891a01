/*
 * A read-only changing value made from a signal and a getter that runs on each read. The
 * single-value form uses a new signal that nothing else can fire, so it never changes.
 */
namespace NorleRo.Reactive;

public class ReadOnlyChangingObject<TValue>(ISignal signal, Func<TValue> getValue) : ICanChange<TValue>
{
    public ReadOnlyChangingObject(TValue just) : this(new Signal(), () => just)
    {
    }

    public ISignal Changed { get; } = signal;
    public TValue Value => getValue();
}
