/*
 * Defines a backup stream that combines cancellation, notification and progress tracking, and
 * offers a shared Null instance whose members do nothing.
 */
using NorleRo.Classes;
using NorleRo.Threading;

namespace DallaDex.DataAccess;

public interface IBackupStream : ICancelRequest, INotification, ITrackProgress
{
  ProgressSink Progress { get; }

  public static IBackupStream Null { get; } = new _null();
  private class _null : IBackupStream
  {
    /// <summary>
    /// Starts as true, so the null stream reports that cancellation was requested.
    /// </summary>
    public bool CancelationRequested { get; set; } = true;

    public void Notify(string message) {}
    public void Report(Exception exception) {}
    /// <summary>
    /// Hands out the same no-op Progress sink for every name.
    /// </summary>
    public ProgressSink RequestProgressSink(string name) => Progress;
    public ProgressSink Progress { get; } = new ProgressSink(_ => {});
  }
}
