/*
 * Models one-shot completion with a success flag, an optional value and an optional failure, and
 * lets callers react through callbacks, a signal or tasks. Completable records the outcome, fires
 * its Completed signal at most once, then passes the result to its CompletableHandler. The handler
 * runs the success or failure list and then the completed list. Handlers added after completion
 * run immediately, so it does not matter whether a handler is registered before or after
 * completion. The extension methods build on the handler to give chainable callbacks and bridges
 * to and from Task.
 */
using System;
using System.Collections.Generic;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Reactive;

namespace NorleRo.Interfaces;
using NorleRo.Linq;


public interface ICompletable : IHasResult
{
    bool HasCompleted { get; }

    ISignal Completed { get; }
    CompletableHandler Handler { get; }

    /// <summary>
    /// Each access builds a new, already completed instance, so two reads give different objects,
    /// and handlers registered on either one run at once.
    /// </summary>
    public static ICompletable SUCCESS => result(true);
    public static ICompletable FAILED => result(false);
    private static ICompletable result(bool result)
    {
        var r = new Completable();
        r.SetCompleted(result);
        return r;
    }
}  
public interface ICompletable<TValue> : ICompletable,IOptional<TValue>
{
    public static ICompletable<TValue> Return(TValue value) 
    {
        var r = new Completable<TValue>();
        r.SetCompleted(value);
        return r;
    }
}
public class Completable<TValue> : Completable, ICompletable<TValue>
{
    /// <summary>
    /// A value counts only when it is not null, so for value types such as int, completing with 0
    /// still counts as a value and therefore as success.
    /// </summary>
    public bool HasValue => Value is not null;
    public TValue? Value { get; private set; }

    /// <summary>
    /// Success follows the value: completing a reference type with null is a failure with no
    /// Failure exception recorded.
    /// </summary>
    public virtual void SetCompleted(TValue? value = default)
    {
        Value = value;
        base.SetCompleted(HasValue);
    }

    /// <summary>
    /// Hands the caller a delegate bound to SetCompleted, so whoever holds it can later resolve
    /// this instance with a value.
    /// </summary>
    public Completable(out Action<TValue> resolver)
    {
        resolver = SetCompleted;
    }
    public Completable() : base() { }
}
public class Completable : ICompletable, IMayFail
{
    /// <summary>
    /// Builds a Completable&lt;TValue&gt; that has already completed unsuccessfully, with ex as its
    /// Failure and no value.
    /// </summary>
    public static ICompletable<TValue> SetFailed<TValue>(Exception ex)
    {
        var r = new Completable<TValue>();
        r.SetFailed(ex);
        return r;
    }

    public virtual bool Success { get; protected set; }
    public bool HasCompleted { get; protected set; }

    public ISignal Completed => completed;

    private signal completed = new();
    public IOptional<Exception> Failure { get; protected set; } = IOptional.Empty<Exception>();

    public virtual CompletableHandler Handler { get; } = new();

    /// <summary>
    /// Failure is set before completing, so handlers and signal subscribers that run during
    /// SetCompleted can already read the exception.
    /// </summary>
    public virtual void SetFailed(Exception error)
    {
        Failure = IOptional.Set(error);
        SetCompleted(false);
    }
    /// <summary>
    /// State is written before notifying, so listeners see HasCompleted and Success already set. A
    /// repeated call updates Success and reruns the handler lists, but the signal stays silent
    /// after its first notification.
    /// </summary>
    public virtual void SetCompleted(bool success = true)
    {
        Success = success;
        HasCompleted = true;
        completed.Notify();
        Handler.SetCompleted(success);
    }
    /// <summary>
    /// Signal that forwards only its first Notify; later calls return without notifying.
    /// </summary>
    private class signal : Signal
    {
        bool notified = false;
        public override void Notify()
        {
            if (notified) return;            
            notified = true;
            base.Notify();
        }
    }
}

/// <summary>
/// Each OnX both stores the handler and, if the recorded outcome is already known and matches,
/// invokes it immediately.
/// </summary>
public class CompletableHandler : ICompletableHandler
{
    protected List<Action> successHandlers = new();
    protected List<Action> completedHandlers = new();
    protected List<Action> failureHandlers = new();

    bool hasCompleted = false;
    bool result;
    public virtual void SetCompleted(bool result)
    {
        hasCompleted = true;
        this.result = result;
        if (result)
            execute(successHandlers, nameof(OnSuccess));
        else
            execute(failureHandlers,nameof(OnFailure));
        execute(completedHandlers,nameof(OnCompleted));
    }
    public virtual void OnSuccess(Action handler)
    {
        successHandlers.Add(handler);
        if (hasCompleted && result)
            handler.Invoke();
    }
    public virtual void OnFailure(Action handler)
    {
        failureHandlers.Add(handler);
        if (hasCompleted && !result)
            handler.Invoke();
    }
    public virtual void OnCompleted(Action handler)
    {
        completedHandlers.Add(handler);
        if (hasCompleted)
            handler.Invoke();
    }
    /// <summary>
    /// Runs every handler in the given list; overrides receive the name of the matching
    /// registration method.
    /// </summary>
    protected virtual void execute(IEnumerable<Action> handlers, string handlerName)
    {
        handlers.ForEach((h) => h());
    }
}


public static class CompletableExtensions
{
    /// <summary>
    /// A task that ends when the completable completes, with its Success.
    /// </summary>
    public static Task<bool> Await(this ICompletable self)
    {
        // RunContinuationsAsynchronously keeps awaiting code from running inside SetCompleted.
        // TrySetResult tolerates the handler running again on a repeated completion.
        var done = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
        self.Handler.OnCompleted(() => done.TrySetResult(self.Success));
        return done.Task;
    }

    /// <summary>
    /// The value once the completable has completed with one; otherwise its failure, or an
    /// exception saying that no value came.
    /// </summary>
    public static async Task<Failable<TValue>> AwaitValue<TValue>(this ICompletable<TValue> self)
    {
        var success = await self.Await();
        if (success && self.HasValue)
            return self.Value;
        // Reached on failure or when no value is present; a recorded exception takes priority over
        // the generic one.
        if (self is IMayFail failing && failing.Failure.HasValue(out var error))
            return error;
        return new Exception("Completed without a value");
    }

    /// <summary>
    /// A task that ends with the result's value once it has completed; one that has completed
    /// already answers at once.
    /// </summary>
    public static Task<TValue> AwaitResult<TValue>(this ICompletableResult<TValue> self)
    {
        var done = new TaskCompletionSource<TValue>(TaskCreationOptions.RunContinuationsAsynchronously);
        // Subscribing first and then checking HasCompleted covers completion that happened before
        // the subscription; if both fire, TrySetResult ignores the second.
        var subscription = self.Completed.Subscribe(() => done.TrySetResult(self.Value));
        if (self.HasCompleted)
            done.TrySetResult(self.Value);
        // The subscription is released once the task ends, whichever path resolved it.
        done.Task.ContinueWith(_ => subscription.Dispose());
        return done.Task;
    }

    public static void SetFailed(this Completable self, IOptional<Exception> failure)
    {
        // Without an exception the instance still completes, as a plain failure.
        if(failure.HasValue(out var ex))
            self.SetFailed(ex);
        else
            self.SetCompleted(false);
    }
    public static ICompletable<TValue> OnSuccess<TValue>(this ICompletable<TValue> self, Action<TValue> onSuccess) 
    {
        // The value is read through OnValue when the success handlers run, not at registration.
        self.Handler.OnSuccess(() => self.OnValue(onSuccess));
        return self;
    }
    public static ICompletable<TValue> OnFailure<TValue>(this ICompletable<TValue> self, Action OnFailure) 
    {
        self.Handler.OnFailure(OnFailure);
        return self;
    }
    public static ICompletable<TValue> OnCompleted<TValue>(this ICompletable<TValue> self, Action OnCompleted) 
    {
        self.Handler.OnCompleted(OnCompleted);
        return self;
    }
    public static ICompletable<TValue> OnResult<TValue>(this ICompletable<TValue> self, Action<bool> onResult)
    {
        self.Handler.OnCompleted(() => onResult.Invoke(self.Success));
        return self;
    }
    public static ICompletable OnResult(this ICompletable self, Action<bool> onResult)
    {
        self.Handler.OnCompleted(() => onResult.Invoke(self.Success));
        return self;
    }
    public static ICompletable OnSuccess(this ICompletable self, Action onSuccess)
    {
        self.Handler.OnSuccess(onSuccess);
        return self;
    }
    public static ICompletable OnFailure(this ICompletable self, Action<IOptional<Exception>> error)
    {
        // Passes the recorded exception when there is one, otherwise an empty optional, which
        // covers failures without an exception and instances that do not implement IMayFail.
        return self.OnFailure(() => 
        {
            if (self is IMayFail failable && failable.Failure.HasValue)
                error(IOptional.Set(failable.Failure.Value));
            else
                error(IOptional.Empty<Exception>());
        });
    }
    public static ICompletable OnFailure(this ICompletable self, Action onFailure)
    {
        self.Handler.OnFailure(onFailure);
        return self;
    }
    public static ICompletable OnCompleted(this ICompletable self, Action onCompleted)
    {
        self.Handler.OnCompleted(onCompleted);
        return self;
    }
    /// <summary>
    /// Disposes self when the completable completes, whether it succeeded or not. Returns self.
    /// </summary>
    public static TDisposable DisposeOnCompleted<TDisposable>(this TDisposable self, ICompletable completable) where TDisposable : IDisposable
    {
        // If the completable has already completed, self is disposed immediately.
        completable.Handler.OnCompleted(self.Dispose);
        return self;
    }
    public static ICompletableResult OnCompleted(this ICompletableResult self, Action onCompleted)
    {
        self.Handler.OnCompleted(onCompleted);
        return self;
    }
    /// <summary>
    /// Completes when the task ends: successful when the task ran through and its Failable succeeded.
    /// </summary>
    public static ICompletableResult AsCompletable(this Task<Failable> task)
    {
        var result = new CompletionResult();
        // The && short-circuit reads t.Result only after a successful run, so a faulted or
        // canceled task completes the result as false instead of throwing.
        task.ContinueWith(t => result.SetCompleted(t.IsCompletedSuccessfully && t.Result.Success));
        return result;
    }
}
