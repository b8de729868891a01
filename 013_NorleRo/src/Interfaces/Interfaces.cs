/*
 * Small capability contracts shared across the library: markers for IDs, names, values, comments
 * and timestamps, plus static abstract contracts for analyzing, reading, writing and documenting.
 * Static abstract members are reached through a type parameter constrained to the interface, never
 * through an instance, so implementers supply them as static members. The closing delegates build
 * work in two steps: a Quest binds a device and an argument and returns a Mission, and invoking
 * that Mission returns a completable.
 */
using System.Diagnostics.CodeAnalysis;
using NorleRo.FileSystem;
using NorleRo.Generics;
using NorleRo.Logging;
using NorleRo.Types;

namespace NorleRo.Interfaces;

public interface IAnalyzer<out TResult>
{
    static abstract TResult Analyze();
}

public interface IAnalyzer<TInput, TOutput>
{
    /// <summary>
    /// Per MaybeNullWhen, the output may be null only when the method returns false.
    /// </summary>
    static abstract bool TryAnalyze(TInput input, [MaybeNullWhen(false)] out TOutput output);
}

public interface ICompletableHandler
{
    void OnSuccess(Action handler);
    void OnFailure(Action handler);
    void OnCompleted(Action handler);
}

public interface IDocumentation
{
    static abstract string PrintDocumentation();
}

public interface IFileAnaylzer<TResult>
{
    static abstract bool TryRead(FilePath file, out TResult result);
}

public interface IFilePrinter<TResult>
{
    static abstract bool WriteToFile(FilePath file, TResult input);
}

public interface IHasComment
{
    string Comment { get; set; }
}

public interface IHasID
{
    int ID { get; }
}

public interface IHasIndex
{
    int Index { get; }
}

public interface IHasTimestamp
{
    DateTime TimeStamp { get; }
}

public interface IHasTooltip
{
    string ToolTip { get; }
}

public interface IHasValue<TType> : IHasValue
{
    TType Value { get; }
}

public interface IMayFail
{
    IOptional<Exception> Failure { get; }
}

public interface IMayHaveName : IHasName
{
    string Name { get; set; }
}

public interface IMayHaveOwner : IMayHaveName, IOwner
{
    object Owner { get; set; }
}

public interface INamespace : IHasID
{
    IDGenerator IDGen { get; }
}

public interface ISetValue<TType> : IHasValue<TType>
{
    /// <summary>
    /// Hides the read-only Value of IHasValue; a single public property with get and set satisfies
    /// both.
    /// </summary>
    new TType Value { get; set; }
}

public interface ISolutionAnaylzer<TResult>
{
    static abstract bool TryParseDirectory(Folder directory, [MaybeNullWhen(false)] out TResult result);
}

public interface IStoredFile<TResult>
{
    static abstract bool TryOpenFile(FilePath file, out TResult result);
}

public interface ITypeDocumentation
{
    static abstract string PrintTypeDocumentation(Type input);
}

public interface IWeakID : IHasID
{
    /// <summary>
    /// Same pattern: ID becomes writable here while IHasID still sees only the getter.
    /// </summary>
    new int ID { get; set; }
}

public delegate ICompletable Mission();
public delegate ICompletable<TReturn> Mission<TReturn>();
public delegate Mission Quest<TArg>(IDeviceIdentifier device, TArg argument);
public delegate Mission<TReturn> Quest<TArg, TReturn>(IDeviceIdentifier device, TArg argument);
