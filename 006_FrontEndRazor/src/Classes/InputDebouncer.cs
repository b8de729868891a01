/*
 * Filters keyboard events before input is processed: a key matching a modifier name is rejected,
 * Enter always passes, and any other key passes only when the wrapped debouncer's CanContinue
 * allows it.
 */
using NorleRo.Threading;
using Microsoft.AspNetCore.Components.Web;

namespace FrontEnd.Razor.Classes
{
    using static NorleRo.Parsers.MatchExtensions;
    public class InputDebouncer
    {
        readonly Debouncer debouncer;

        public InputDebouncer() : this(TimeSpan.FromMilliseconds(300))
        {
        }

        /// <summary>
        /// Compared with the current culture, ignoring case, so "shift" is rejected the same as
        /// "Shift".
        /// </summary>
        string[] modifiers = ["Shift", "Control", "Alt"];

        public InputDebouncer(TimeSpan throttle)
        {
            debouncer = new Debouncer { Throttle = throttle };
        }

        public bool CanContinue(KeyboardEventArgs e)
        {
            if (modifiers.MatchesAny(e.Key, true, StringComparison.CurrentCultureIgnoreCase)) return false;

            // The || short-circuit means Enter never consults the debouncer.
            if (e.Key == "Enter" || debouncer.CanContinue()) return true;

            return false;
        }
    }
}
