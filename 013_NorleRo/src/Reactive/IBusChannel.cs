/*
 * Pairs a bus with its list channel binding for one value type.
 */
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Logging;

namespace NorleRo.Reactive;
public interface IBusChannel<TValue>
{
    public IListChannel<TValue> Binding { get; }
    public IBus<TValue> Bus { get; }
}
