/*
 * Value streams with completion and scope-bound cleanup. Stream<TValue> pushes values into a
 * subject, by default a one-item replay, so a late subscriber gets the last value. Subscriptions
 * are tied to the stream's cleanup scope. Completion goes through a manual handler: a successful
 * completion disposes the stream, and Dispose on an uncompleted stream first completes it as
 * failed, then runs the completed handlers, then disposes the scope.
 */
using System;
using System.Reactive.Subjects;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace NorleRo.Reactive;

public interface IStream<TValue> : IObservable<TValue>, ICompletable, IHasResult, IScope
{
    IStream<TValue> SubscribeStream(Action<TValue> observer);

    /// <summary>
    /// Each read builds a new stream over a subject nobody else holds, so that stream receives no
    /// values.
    /// </summary>
    public static IStream<TValue> Empty => new Stream<TValue>(new Subject<TValue>());

    public static IStream<TValue> Create(out Action<TValue> onNext)
    {
        var subject = new Subject<TValue>();
        // Values sent through onNext reach the source subject, which the stream forwards into its
        // own replay subject.
        onNext = subject.OnNext;
        return new Stream<TValue>(subject);
    }
}

public class Stream<TValue> : Completable, IStream<TValue>
{
    protected virtual ISubject<TValue> subject { get; } = new ReplaySubject<TValue>(bufferSize: 1);

    private IScope cleanup = new Scope();

    private ManualCompletionHandler handler = new();

    public Stream()
    {
    }

    public Stream(IObservable<TValue> value)
    {
        value.Subscribe(OnNext).DisposeWith(this);
    }

    public Stream(IObservable<TValue> value, IScope scope) : this(value)
    {
        // The stream's own scope is added to the given scope and then replaced by it. The source
        // subscription, registered before the swap, lives in the inner scope, which the outer
        // scope disposes. Disposing, IsDisposed and AddDisposable then refer to the outer scope.
        scope.AddDisposable(cleanup);
        cleanup = scope;
    }

    public IStream<TValue> SubscribeStream(Action<TValue> observer)
    {
        subject.Subscribe(observer).DisposeWith(this);

        return this;
    }

    public virtual void OnNext(TValue value)
    {
        subject.OnNext(value);
    }

    public ISignal Disposing => cleanup.Disposing;

    public bool IsDisposed => cleanup.IsDisposed;

    public void AddDisposable(IDisposable disposable)
    {
        cleanup.AddDisposable(disposable);
    }

    public override void SetCompleted(bool success = true)
    {
        base.SetCompleted(success);

        // Only success disposes the stream here; a failed completion leaves it open.
        if (success)
            Dispose();
    }

    public virtual void Dispose()
    {
        if (!HasCompleted)
            SetCompleted(false);

        handler.Finish();
        cleanup.Dispose();
    }

    public override CompletableHandler Handler => handler;

    public IDisposable Subscribe(IObserver<TValue> observer)
    {
        // Only OnNext is forwarded. The returned handle does nothing, so the observer stays
        // attached until the stream's scope is disposed.
        SubscribeStream(observer.OnNext);
        return Disposables.DoNothing;
    }

    /// <summary>
    /// Success and failure handlers run when completion is set. Completed handlers run only through
    /// Finish, which Dispose calls.
    /// </summary>
    private class ManualCompletionHandler : CompletableHandler
    {
        public void Finish()
        {
            execute(completedHandlers, "OnCompleted");
        }

        public override void SetCompleted(bool result)
        {
            if (result)
                execute(successHandlers, "OnSuccess");
            else
                execute(failureHandlers, "OnFailure");
        }
    }
}

public static class IStreamExtensions
{
    public static IStream<TBase> Convert<TSource, TBase>(this IStream<TSource> self) where TSource : TBase
    {
        return self.Convert<TSource, TBase>(source => (TBase)source!);
    }

    public static ICompletable SubscribeStream<TValue>(this IStream<TValue> self, Action<TValue> values)
    {
        self.Subscribe(values);
        return self;
    }

    public static IStream<TTarget> Convert<TSource, TTarget>(this IStream<TSource> self, Func<TSource, TTarget> cast)
    {
        return new Stream<TTarget>(self.SelectNotNull<TSource, TTarget>(cast));
    }
}
