/*
 * Exposes a cancellation-request signal alongside a flag reporting cancellation.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

namespace NorleRo.Threading;

public interface ICancelToken
{
	ISignal CancelationRequested { get; }
	bool IsCanceled { get; }
}
