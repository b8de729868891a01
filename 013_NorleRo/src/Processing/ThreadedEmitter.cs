/*
 * Wraps an emitter so that its stream is delivered through a threaded observable bound to the
 * dispatcher, while LastElement still reads straight from the wrapped emitter. GetEmitter
 * registers a scope with the thread-managed object and returns a plain emitter view over the
 * untracked observable.
 */
using System;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace NorleRo.Processing;

public class ThreadedEmitter<TType> : IThreadedEmitter<TType>
{
    public TType LastElement => this.emitter.LastElement;

    public IThreadedObservable<TType> Stream => this.obs;

    private ThreadManagedObject tmo;
    private ThreadedObservable<TType> obs;
    private readonly IEmitter<TType> emitter;

    public ThreadedEmitter(IEmitter<TType> emitter, object dispatcher)
    {
        this.emitter = emitter;
        this.tmo = new ThreadManagedObject(dispatcher);
        this.obs = new ThreadedObservable<TType>(emitter.Stream, dispatcher);
    }

    public IEmitter<TType> GetEmitter(IScope observaer)
    {
        this.tmo.TrackDisposingObject(observaer);
        // The view's LastElement reads the wrapped emitter directly, not the dispatched stream.
        return new myEmitter(this.obs.ObservableUntracked, this.emitter);
    }

    class myEmitter : IEmitter<TType>
    {
        private readonly IEmitter<TType> emitter;

        public IObservable<TType> Stream { get; }

        public TType LastElement => this.emitter.LastElement;

        public myEmitter(IObservable<TType> stream, IEmitter<TType> emitter)
        {

            this.Stream = stream;
            this.emitter = emitter;
        }
    }
}
