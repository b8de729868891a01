namespace NorleRo.Reactive.Future;

/// <summary>
/// An observer that an event source can hold in its list of subscribers.
/// </summary>
public interface IContentObserver
{
}
