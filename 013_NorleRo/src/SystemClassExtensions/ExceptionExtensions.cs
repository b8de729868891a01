/*
 * Joins an exception's message with the message of its direct inner exception.
 */
namespace NorleRo.SystemClassExtensions;

public static class ExceptionExtensions
{
    public static string MessageWithInner(this Exception exception)
    {
        var message = exception.Message;
        // For example, "Load failed" with inner "Not found" gives "Load failed -> Not found".
        if (exception.InnerException != null && exception.InnerException.Message != "")
        {
            return message + " -> " + exception.InnerException.Message;
        }
        return message;
    }
}
