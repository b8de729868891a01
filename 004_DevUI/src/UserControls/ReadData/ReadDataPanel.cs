/*
 * Wraps the designer-built combo box as AvailableDataSelect, which is only possible after
 * InitializeComponent.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData
{
    public partial class ReadDataPanel : UserControl, IReadDataPanel
    {
        public ReadDataPanel()
        {
            InitializeComponent();
            AvailableDataSelect = cb_availableData.AsInterfaceOld();
        }
    }
}
