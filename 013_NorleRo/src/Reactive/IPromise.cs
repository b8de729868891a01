namespace NorleRo.Reactive;

/// <summary>
/// A stream of values that ends once; Completed fires at that end.
/// </summary>
public interface IPromise<TType> : IObservable<TType>
{
    ISignal Completed { get; }
    bool HasCompleted { get; }
}
