/*
 * Wraps the designer layout and exposes its grid view and batch tree only as IGridView and
 * IBatchTreePanel.
 */
using DevUI.GUI_Elements;
using DevUI.UserControls.ReadData;

namespace DevUI.DataDisplay.ReadData.Panels;

public partial class ReadDataPanelSlim : UserControl, IReadDataPanelSlim {
    public ReadDataPanelSlim() {
        InitializeComponent();
        }

    public IGridView DataGrid => gridView1;
    public IBatchTreePanel BatchTree => dataBatchTreePanel1;
    }
