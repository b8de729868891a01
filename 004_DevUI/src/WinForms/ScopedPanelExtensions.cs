/*
 * Uses reflection to collect a scoped panel's public IButton properties, and applies an action
 * such as enabling or disabling to every control in a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Reflexion;
using NorleRo.Types;

namespace DevUI.WinForms
{
    public static class ScopedPanelExtensions
    {
        /// <summary>
        /// The list is built on every call from the property values at that moment.
        /// </summary>
        public static List<IButton> GetButtons(this IScopedPanel self) => self.GetType().GetProperties<IButton>(BindingFlagsSlim.Public).GetValues<IButton>(self).ToList();

        public static void SetEnabled(this IEnumerable<IControl> self, bool value) => self.Set(c => c.IsEnabled = value);
        public static void Set<TControl>(this IEnumerable<TControl> self, Action<TControl> @set) where TControl : IControl
            => self.ForEach(@set);
    }
}
