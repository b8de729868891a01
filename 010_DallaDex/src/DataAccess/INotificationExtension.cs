/*
 * Turns an INotification into a message callback that also advances a progress sink when the
 * target tracks progress.
 */
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace DallaDex.DataAccess;

public static class INotificationExtension
{
    public static Action<string> CreateProgressNotification(this INotification self, string name,
        Func<int> getTotal)
    {
        if (self is null)
            return _ => { };
        if (self is not ITrackProgress progress)
            return self.Notify;

        var sink = progress.RequestProgressSink(name);
        var total = getTotal();
        // If getTotal() returns 4, the total is 5. The immediate Increment makes it 1, and four
        // messages bring it to 5.
        sink.SetTotal(total + 1,
            nameof(CreateProgressNotification));
        sink.Increment();

        return message =>
        {
            self.Notify(message);
            sink.Increment();
        };
    }
}
