/*
 * Read data panel holding a grid view and a batch tree panel.
 */
using DevUI.GUI_Elements;

namespace DevUI.UserControls.ReadData;

public interface IReadDataPanelSlim
{
    IGridView DataGrid { get; }
    IBatchTreePanel BatchTree { get; }
}
