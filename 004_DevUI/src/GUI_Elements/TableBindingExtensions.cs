/*
 * Connects a grid view to a fresh TableBinding and returns that binding for pushing data.
 */
using DevUI.Controls;

using System.Runtime.CompilerServices;

using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.GUI_Elements
{
    public static class TableBindingExtensions
    {
        /// <summary>
        /// The name defaults to the caller's source text for definition. The bind subscription is
        /// disposed together with the binding.
        /// </summary>
        public static ITableBinding BindTable(this IGridView self, DataGridDefinition definition, [CallerArgumentExpression(nameof(definition))] string name = "")
        {
            definition.Named(name: name);
            var binding = new TableBinding().Named(name: name);
            self.Bind(binding).DisposeWith(binding);
            return binding;
        }
    }
}
