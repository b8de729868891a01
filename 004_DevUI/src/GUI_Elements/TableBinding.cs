/*
 * Holds the latest StyledTable in a change-notifying value that grid views can observe. It starts
 * as an empty StyledTable, and each Push replaces the whole value.
 */
using DevUI.Controls;

using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace DevUI.GUI_Elements
{
    class ImmediateGridBinding : Changeable
    {
    }

    public sealed class TableBinding : DisposableObject, IGridTableHandle, ITableBinding, IMayHaveName {

        private Changeable<StyledTable> table = new(new StyledTable());
        public ICanChange<StyledTable> ContentBinding => this.table;
        public string Name { get; set; } = "Table";

        public void Push(StyledTable table) => this.table.Value = table;
    }
}
