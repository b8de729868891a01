/*
 * Shows data either as plain text or as a table, and exposes the plain-text checkbox and both
 * alignment radio buttons as interfaces. Each SetBinding selects its tab through the tab wrapper,
 * then fills that tab's control, both inside one Invoke call.
 */
using DevUI.Controls;
using DevUI.GUI_ControlTypes;
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData
{
    public partial class RawDataPanel : UserControl, IRawDataPanel
    {
        public RawDataPanel()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the wrapper takes the designer-built
            // tab control and display panel.
            tabControl = new(virtualTabControl, pan_Display);
            PlainText = cb_Plain.AsInterface();
            SectorAllign = rb_Pages.AsInterface();
            EntryAllign = rb_Entries.AsInterface();
        }

        public void SetBinding(String text) => Invoke(() =>
        {
            tabControl.SelectTab(tab_RTB);
            rtb_Plain.Text = text;
        });

        public void SetBinding(TableDataBinding dataBinding)
            => Invoke(() =>
            {
                tabControl.SelectTab(tab_Table);
                dataTable.SetBinding(dataBinding);
            });

        public void Reset()
        {
            // The text is cleared first and the table last, so the panel ends on the table tab.
            SetBinding("");
            SetBinding(TableDataBinding.Empty);
        }

        private void Invoke(Action action)
            => this.InvokeOrCallOrWhatever(action);

        public ICheckBox PlainText { get; }
        public ICheckBox SectorAllign { get; }
        public ICheckBox EntryAllign { get; }
    }
}
