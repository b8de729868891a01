/*
 * Represents the outcome of an operation as a success flag with an optional Exception;
 * Failable<TResult> adds a value that can be read only after success. Results come from the static
 * Ok and Error factories, from Try, or from implicit conversions of bool, Exception and plain
 * values. Try turns a thrown exception into a failed result. Implicit conversion to bool yields
 * Success, and the extension methods test it with self and !self. They then pull out the exception
 * or value, or move an error onto a result of another type.
 */
using System.Diagnostics;
using NorleRo.Generics;
using NorleRo.Interfaces;
using static NorleRo.Testing.TestNote;
using SimpleResult = NorleRo.Classes.Failable;

namespace NorleRo.Classes;


public class Failable : IHasResult
{
    #region Constructor
    public static SimpleResult Ok() => new();
    public static SimpleResult Error(Exception ex) => new(ex);
    /// <summary>
    /// The message is wrapped in a new Exception, which the implicit Exception conversion turns
    /// into a failed result.
    /// </summary>
    public static SimpleResult Error(string message) => new Exception(message);
    public static Failable<TResult> Error<TResult>(Exception ex) => new(ex);
    public static Failable<TResult> Ok<TResult>(TResult res) => new(res);
    #endregion Constructor

    #region Try
    /// <summary>
    /// Any exception from the action is caught and returned as a failure; only a normal return
    /// gives Ok.
    /// </summary>
    public static SimpleResult Try(Action a)
    {
        try
        { a(); }
        catch (Exception ex)
        { return ex; }
        return Ok();
    }

    /// <summary>
    /// The getter runs inside the try, so an exception from it becomes a failed
    /// Failable&lt;TValue&gt; instead of escaping.
    /// </summary>
    public static Failable<TValue> Try<TValue>(Getter<TValue> value)
    {
        try
        { return Ok(value()); }
        catch (Exception ex)
        { return ex; }
    }

    #endregion Try

    #region Properties
    public bool Success { get; protected set; }
    public bool Failed => !Success;
    public Exception? Exception { get; set; }

    #endregion Properties

    public Failable()
    {
        Success = true;
    }

    public Failable(Exception ex)
    {
        Success = false;
        Exception = ex;
    }

    protected void SetError(Exception error)
    {
        Success = false;
        Exception = error;
    }
    
    /// <summary>
    /// Handy if the implicit operator is masking the content you expect
    /// </summary>
    public override string ToString() =>
        Success ? "Success" :$"Failure: {Exception!.Message}" ;
    
    #region Operators

    /// <summary>
    /// Provides the Success Bit for Failable
    /// </summary>
    public static implicit operator Validation(Failable f) => !f ? f.Exception!.Message :  true;

    public static implicit operator Failable(bool res)
    {
        // false becomes a failure with the fixed message "Task failed", because a bool carries no
        // other detail.
        return res ? Ok() : new Exception("Task failed");
    }
    
    public static implicit operator Failable(Exception ex) => Error(ex);
    
    /// <summary>
    /// This conversion drives every if (result) and !result test in this file.
    /// </summary>
    public static implicit operator bool(Failable res) => res.Success;

    #endregion Operators
}

[DebuggerDisplay("Success {HasValue}, {ToString()}")]
public class Failable<TResult> : Failable, IOptional<TResult?>
{
    TResult? value;
    public static implicit operator Failable<TResult?>(Exception ex) => new Failable<TResult>(ex);
    public static implicit operator Failable<TResult?>(TResult res) => new Failable<TResult>(res);
    
    /// <summary>
    /// Reads Value, so converting a failed result throws its stored exception.
    /// </summary>
    [DebuggerHidden]
    public static implicit operator TResult?(Failable<TResult> value) =>
        value.Value;
    
    /// <summary>
    /// Create Error Result
    /// </summary>
    public Failable(Exception ex) : base(ex)
    {
    }

    /// <summary>
    /// Create Success Result
    /// </summary>
    public Failable(TResult? result)
    {
        Success = true;
        Value = result;
    }

    /// <summary>
    /// Handy if the implicit operator is masking the content you expect
    /// </summary>
    public override string ToString() =>  
        Success ? $"{Value}" : base.ToString();

    public bool HasValue => Success;
    
    /// <summary>
    /// The getter throws the stored Exception when the result failed, so check Success first. The
    /// setter stores the value without touching Success.
    /// </summary>
    public TResult? Value
    {
        [DebuggerHidden]
        get => Success ? value! : throw Exception!;
        set => this.value = value;
    }
}
#region CleanProperties
public static class FailableExtensions
{
    
    #region Enumerable
    /// <summary>
    /// Yields the exception of each failed item, in order.
    /// </summary>
    public static IEnumerable<Exception?> FailedExceptions<TValue>(this IEnumerable<Failable<TValue>> self) =>
        self.Where(f => !f).Select(f => f.Exception);
    #endregion
    
    #region Migrate Results

    /// <summary>
    /// The source must hold an exception, or ArgumentException is thrown. The new
    /// Failable&lt;TOther&gt; is created with that same exception object as its constructor
    /// argument.
    /// </summary>
    [UsesActivator(typeof(Failable))]
    public static Failable<TOther> PropagateError<TOther>(this Failable self)
    {
        if (self.Exception == null)
            throw new ArgumentException("CommandResult Exception is Null");

        return (Failable<TOther>)Activator.CreateInstance(typeof(Failable<TOther>), self.Exception)!;
    }

    /// <summary>
    /// Query and Check if the Exception Exists
    /// </summary>
    public static bool Query(this Failable self, Predicate<Exception?> query)
    {
        // Successful results never match. The predicate sees the exception itself, then its direct
        // InnerException if there is one, and otherwise the inner exceptions of an
        // AggregateException. The search goes only one level deep.
        if (!self.Failed)
            return false;

        if (query(self.Exception))
            return true;
        else if (self.Exception!.InnerException != null)
            return query(self.Exception.InnerException);
        else if (self.Exception is AggregateException agg)
            return agg.InnerExceptions.Any(ex => query(ex));
        else
            return false;
    }

    #region FAILABLE
    #region FAILURE CHECK
    /// <summary>
    /// Returns true on failure; error is copied whatever the outcome.
    /// </summary>
    public static bool IsFalse(this Failable self, out Exception? error)
    {
        error = self.Exception;
        return !self;
    }

    /// <summary>
    /// Value is read only on success, because Value throws for a failed result. ex is null on
    /// success.
    /// </summary>
    static void getParams<TType>(this Failable<TType> self, out TType? result, out Exception? ex)
    {
        result = (self) ? self.Value : default;
        ex = (!self) ? self.Exception : null;
    }
    
    #endregion
    #region NEW

    /// <summary>
    /// result is default on failure, so check the return value before using it.
    /// </summary>
    public static bool IsSuccess<TType>(this Failable<TType> self, out TType? result)
    {
        result = self ? self.Value : default;
        return self;
    }

    public static bool IsTrue<TType>(this Failable<TType> self, out TType? result, out Exception? ex)
    {
        self.getParams(out result, out ex);
        return self;
    }

    public static bool IsFalse<TType>(this Failable<TType> self, out TType? result, out Exception? ex)
    {
        self.getParams(out result, out ex);
        return !self;
    }

    /// <summary>
    /// Value is read only when self has succeeded, so a failed result yields default.
    /// </summary>
    public static bool Failed<TType>(this Failable<TType> self, out Exception? error, out TType? value)
    {
        // error is copied as stored, even when the result succeeded.
        error = self.Exception;
        value = self.Success ? self.Value : default;
        return !self.Success;
    }

    #endregion NEW
    #endregion FAILABLE

    public static bool Failed(this Failable self, out Exception? error)
    {
        // On success error is null even if an exception object is attached.
        error = self ? null : self.Exception;
        return !self;
    }

    public static bool Failed<TType>(this Failable<TType> self, out Exception? error)
    {
        // Reuses the non-generic overload, which ignores the value.
        return Failed((Failable)self, out error);
    }

    #endregion Migrate Results

    /// <summary>
    /// Returns the same object typed as the base class, not a copy, after checking that it holds an
    /// exception.
    /// </summary>
    public static Failable PropagateError<TOther>(this Failable<TOther> self)
    {
        if (self.Exception == null)
            throw new ArgumentException("CommandResult Exception is Null");

        return self;
    }

}
#endregion CleanProperties
