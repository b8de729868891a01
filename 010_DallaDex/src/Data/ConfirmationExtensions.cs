/*
 * Attaches an action to a confirmation stream; disposing the returned handle unsubscribes.
 */
using System.Reactive.Linq;

namespace DallaDex.Data
{
    public static class ConfirmationExtensions
    {
        public static IDisposable OnConfirmation(this IConfirmation self, Action<Confirmation> action) => self.ConfirmStream.Subscribe(action);
    }
}
