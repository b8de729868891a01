/*
 * Extension helpers that keep buttons disabled for as long as an ICompletable runs, and that blank
 * labels.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using NorleRo.Interfaces;
using NorleRo.Linq;

namespace DevUI.WinForms
{
    public static class ControlHelper
    {
        /// <summary>
        /// Sets every passed label's Text to an empty string; with no labels nothing happens.
        /// </summary>
        public static void ClearText(params Label[] labels) => labels.ForEach(l => l.Text = "");

        /// <summary>
        /// Records the button's enabled state before disabling it and restores that recorded state
        /// on completion, so a button that was already disabled stays disabled afterwards.
        /// </summary>
        public static ICompletable<TValue> DisableButton<TValue>(this ICompletable<TValue> self, IButton button)
        {
            var prev = button.IsEnabled;
            button.IsEnabled = false;
            self.OnCompleted(() => button.IsEnabled = prev);
            return self;
        }

        public static ICompletable DisableButtons(this ICompletable self, params IButton[] buttons)
        {
            // Each button gets its own completion callback through DisableButton.
            foreach (var button in buttons)
            {
                self.DisableButton(button);
            }
            return self;
        }

        public static ICompletable DisableButton(this ICompletable self, IEnumerable<IButton> buttons)
        {
            foreach (var button in buttons)
            {
                self.DisableButton(button);
            }
            return self;
        }

        public static ICompletable DisableButton(this ICompletable self, IButton button)
        {
            var prev = button.IsEnabled;
            button.IsEnabled = false;
            self.OnCompleted(() => button.IsEnabled = prev);
            return self;
        }
    }
}
