/*
 * Adds a helper that posts a message and then advances the stream's progress by one step.
 */
using NorleRo.Classes;

namespace DallaDex.DataAccess;

public static class IBackupStreamExtensnions
{
  public static void Increment(this IBackupStream self, string message)
  {
    ((INotification) self).Notify(message);
    self.Progress.Increment();
  }
}
