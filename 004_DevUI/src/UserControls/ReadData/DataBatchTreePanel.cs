/*
 * Hosts the designer-built pivot text box and tree view, and exposes the tree plus a text-box
 * interface wrapping the pivot field for the batch tree logic.
 */
using DevUI.Bindings;
using DevUI.Classes;
using DevUI.Formating;
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData;

public partial class DataBatchTreePanel : UserControl, IBatchTreePanel {

    public ITreeView BatchTree => batchTreeView;

    public ITextBox BatchInput { get; }

    public DataBatchTreePanel() {
        InitializeComponent();
        setTooltips();
        BatchInput = tb_Pivot.AsInterface();
    }

    private void setTooltips() {
    }
}
