/*
 * Event source contracts: a named, disposable source that content observers subscribe to, and an
 * observer holding its settable source.
 */
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using ICancelation = NorleRo.Threading.ICancelation;

namespace NorleRo.Reactive.Future;

public interface IChainObserver
{
    public IEventSignalSource Source { get; set; }
}

public interface IEventSignalSource : IMayHaveName, ICleanUp
{
    IDisposable Subscribe(IContentObserver addSource);
}
