/*
 * Each call to OpenStream creates a new stream and pushes it to subscribers of Stream before
 * returning it to the caller. A single cleanup slot keeps the newest stream together with the
 * caller that opened it, and replaces whatever the slot held before.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.Linq;
using NorleRo.Reactive;

namespace DevUI.GUI_Elements.TreeView.Refactor;

public class Streamer<TValue>
{
    /// <summary>
    /// A plain Subject, so subscribers receive only the streams opened after they subscribe.
    /// </summary>
    private Subject<IStream<TValue>> stream = new();
    private streamCleanup cleanup = new ();

    public IObservable<IStream<TValue>> Stream => stream;
    public Stream<TValue> OpenStream(object caller)
    {
        var innerStream = new Stream<TValue>();
        // Subscribers get the stream before the caller does, so they can attach before anything is
        // written to it.
        stream.OnNext(innerStream);

        cleanup.SetNew(caller, innerStream);
        return innerStream;
    }

    private class streamCleanup : UniqueDisposable
    {
        private object? caller = null;
        public void SetNew(object caller, IDisposable value)
        {
            this.caller = caller;
            this.Value = value;
        }
    }
}
