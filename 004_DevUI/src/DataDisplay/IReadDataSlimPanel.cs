/*
 * Exposes the parts of a compact read-data view: a batch tree, a selection label, a read button
 * and a data grid.
 */
using DevUI.GUI_Elements;
using DevUI.UserControls.ReadData;
using DevUI.WinForms;

namespace DevUI.DataDisplay
{
    public interface IReadDataSlimPanel
    {
        public IBatchTreePanel BatchTree { get; }
        public ILabel Selection { get; }
        public IButton Read { get; }
        public IGridView DataGrid { get; }
    }
}
