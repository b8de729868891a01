using NorleRo.Reactive;

namespace NorleRo.Threading;


/// <summary>
/// Helper class to avoid null-issues.
/// <para></para>
/// Cancels everything
/// </summary>
public class NullCancelSource : ICancelRequest
{
    public bool CancelationRequested { get; set; }
    /// <summary>
    /// Cancel does nothing; CancelationRequested changes only through its setter.
    /// </summary>
    public void Cancel() { }
    public ISignal Canceling { get; } = new Signal();
}
