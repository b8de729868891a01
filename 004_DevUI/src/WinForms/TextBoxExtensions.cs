/*
 * Helpers that parse an IControl's caption text into numbers, dates and time spans, and that
 * subscribe a callback to one kind of InputAction on a text box's ControlInput stream.
 */
using System.Reactive.Linq;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Formating;
using NorleRo.Logging;
using NorleRo.Parsers;
using NorleRo.Threading;

namespace DevUI.WinForms
{
    public static class TextBoxExtensions
    {
        public static TimeSpan? ParseAsTimeSpan(this IControl self)
        {
            return self.Caption.Text.ParseAsTimeSpan();
        }

        public static DateTime? ParseAsDate(this IControl self)
        {
            return self.Caption.Text.ParseAsDate();
        }

        public static int? ParseAsInt(this IControl self)
        {
            return self.Caption.Text.ParseInt();
        }

        public static uint? ParseAsUint(this IControl self)
        {
            var result = self.Caption.Text.ParseInt();
            if (result == null)
            {
                return null;
            }
            // The int is cast without a range check, so in an unchecked context -1 becomes
            // 4294967295.
            return (uint)result.Value;
        }

        /// <summary>
        /// Every other subscribe helper here ends in this one; the callback runs only for the
        /// matching action, and disposing the returned subscription stops it.
        /// </summary>
        public static IDisposable SubscribeControlAction(this IObservable<InputAction> self, InputAction target, Action onTarget)
        {
            return self.Subscribe(i =>
            {
                if (i == target)
                {
                    onTarget.Invoke();
                }
            });
        }

        public static IDisposable SubscribeConfirmation(this IObservable<InputAction> self, Action onConfirm)
        {
            return self.SubscribeControlAction(InputAction.Confirm, onConfirm);
        }

        public static IDisposable SubscribeClear(this IObservable<InputAction> self, Action onClear)
        {
            return self.SubscribeControlAction(InputAction.Clear, onClear);
        }

        public static IDisposable SubscribeAbort(this IObservable<InputAction> self, Action onTarget)
        {
            return self.SubscribeControlAction(InputAction.Abort, onTarget);
        }
        /// <summary>
        /// Shortcuts that read ControlInput from the text box and pass on to the stream helpers
        /// above.
        /// </summary>
        public static IDisposable SubscribeConfirmation(this ITextBox self, Action onConfirm)
        {
            return self.ControlInput.SubscribeConfirmation(onConfirm);
        }
        public static IDisposable SubscribeAbort(this ITextBox self, Action onAbort)
        {
            return self.ControlInput.SubscribeAbort(onAbort);
        }
    }
}
