/*
 * Lets a plain DataTable be pushed into a table binding by wrapping it in a StyledTable with
 * default styling.
 */
using System.Data;
using System.Runtime.CompilerServices;

using DevUI.Controls;

using NorleRo.CleanUp;
using NorleRo.Reactive;

using NorleRo.Interfaces;

namespace DevUI.GUI_Elements
{
    public static class ITableBindingExtensions
    {
        public static void Push(this ITableBinding self, DataTable table) => self.Push(new StyledTable { Content = table });
    }
}
