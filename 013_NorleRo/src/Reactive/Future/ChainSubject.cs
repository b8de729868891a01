/*
 * Subject that carries an event signal source down a chain. It takes the source from an upstream
 * that is a source or a chain link, gives it to chain observers when they subscribe, and registers
 * content observers with it.
 */
using System;

using NorleRo.CleanUp;
using NorleRo.Interfaces;

namespace NorleRo.Reactive.Future;

public class ChainSubject<TValue> : MySubject<TValue>, IChainObserver
{
    public IEventSignalSource Source { get; set; }= new EventSource().Named("Unnamed");

    public ChainSubject(IObservable<TValue> source) 
    {
        if(source is IEventSignalSource eventSource)
            Source = eventSource;
        else if(source is IChainObserver chain)
            Source = chain.Source;
    }

    public override IDisposable Subscribe(IObserver<TValue> observer)
    {
        if(observer is IContentObserver contentObserver) 
        {
            // A content observer is registered both with the signal source and as an ordinary
            // observer; disposing the returned value undoes both.
            return Disposables.Collect(Source.Subscribe(contentObserver), base.Subscribe(observer));
        }
        else if(observer is IChainObserver chainObserver)
        {
            chainObserver.Source = Source;
        }

        return base.Subscribe(observer);
    }
}
