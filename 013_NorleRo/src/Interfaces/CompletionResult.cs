/*
 * Completion objects that record whether an operation succeeded. CompletionResult fixes Success on
 * the first SetCompleted call and ignores later ones; the generic variant adds a payload and
 * delegates completion to an inner CompletionResult. CompletableResultLock ANDs per-task results
 * and completes early on a failure when BreakOnFailure is set.
 */
using System;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Reactive;
using NorleRo.Threading;

namespace NorleRo.Interfaces
{
    public class CompletionResult<TValue> : ICompletableResult<TValue>
    {
        /// <summary>
        /// The object cast lets this compile for any TValue; a value type is never null, so for
        /// those HasValue equals HasCompleted.
        /// </summary>
        public bool HasValue => HasCompleted && (object)Value != null;

        public TValue Value { get; private set; }
        public bool HasCompleted => result.HasCompleted;
        public ISignal Completed => result.Completed;
        public bool Success => result.Success;

        /// <summary>
        /// Value is assigned before the inner completion is attempted, so a second call replaces
        /// Value while Success keeps the first outcome.
        /// </summary>
        public void SetCompleted( TValue value)
        {
            Value = value;
            result.SetCompleted(true);
        }
        public void SetFailed() => result.SetCompleted( false );
        CompletionResult result = new CompletionResult();
    }
    public class CompletionResult : Completable, ICompletableResult
    {
        public bool Success { get; private set; } = false;

        public static ICompletableResult Return( bool state )
        {
            var result = new CompletionResult();
            result.SetCompleted( state );
            return result;
        }
        public static ICompletableResult Failed => Return(false);
        public static ICompletableResult Succes => Return(true);
        public void SetCompleted( bool result)
        {
            if( !HasCompleted )
            {
                Success = result;
                base.SetCompleted(result);
            }
        }
        public void SetCompleted() => SetCompleted( true );
    }
    public class CompletableResultLock : CompletableLock, ICompletableResult
    {
        public bool BreakOnFailure { get; init; } = true;
        public bool Success { get; private set; } = false;

        public CompletableResultLock(int TaskCount, out System.Action<bool> notifyFinish) : base(TaskCount)
        {
            var successTrack = true;
            beforeCompleted = () => Success = successTrack;
            // BreakOnFailure is read when notifyFinish runs, so a value given in an object
            // initializer still applies. A failure with BreakOnFailure completes at once;
            // otherwise each report decrements the base count, and beforeCompleted copies the
            // accumulated flag into Success.
            notifyFinish = result => {
                successTrack &= result;
                if( !result && BreakOnFailure ) SetCompleted();
                else Decrement();  };
        }
    }
}
