namespace NorleRo.Reactive;

/// <summary>
/// A signal that passes on the notifications of a source it holds only while observed.
/// </summary>
public interface ITransitiveSignal : ISignal, IDisposable
{
}
