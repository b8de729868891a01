/*
 * Receives status messages and exceptions. Null is a shared instance whose two methods do nothing.
 */
namespace DallaDex.DataAccess;

public interface INotification
{
    public static INotification Null { get; } = new _null();

    void Notify(string message);
    void Report(Exception exception);

    private class _null : INotification
    {
        public void Notify(string message)
        {
        }

        public void Report(Exception exception)
        {
        }
    }
}
