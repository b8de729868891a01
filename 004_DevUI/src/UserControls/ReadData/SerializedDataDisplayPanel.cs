using DevUI.DataDisplay;
using DevUI.Controls;
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData
{
    /// <summary>
    /// Serialized data tab of the data display: the data as a table or as plain text, and the
    /// options that choose the header and the samples.
    /// </summary>
    public class SerializedDataDisplayPanel : UserControl, ISerializedDataDisplayPanel
    {
        private readonly CheckBox cb_PlainText = new() { Text = "Plain Text", AutoSize = true };
        private readonly CheckBox cb_Header = new() { Text = "Header", AutoSize = true };
        private readonly CheckBox cb_Samples = new() { Text = "Samples", AutoSize = true };
        private readonly GridView grid = new() { Dock = DockStyle.Fill };
        private readonly RichTextBox rtb_Text = new() { Dock = DockStyle.Fill, ReadOnly = true, WordWrap = false, Visible = false, Font = new Font(FontFamily.GenericMonospace, 9F) };

        public SerializedDataDisplayPanel()
        {
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange([cb_PlainText, cb_Header, cb_Samples]);
            Controls.Add(grid);
            Controls.Add(rtb_Text);
            Controls.Add(top);

            PlainText = cb_PlainText.AsInterface();
            var header = cb_Header.AsInterface();
            var samples = cb_Samples.AsInterface();
            Structure = new(header, samples, enable => { header.IsEnabled = enable; samples.IsEnabled = enable; });
            Content = new(grid, rtb_Text.AsInterface());
            // Only one of the two views is shown at a time.
            Display = new(() => show(table: true), () => show(table: false));
        }

        private void show(bool table) => this.InvokeOrCallOrWhatever(() =>
        {
            grid.Visible = table;
            rtb_Text.Visible = !table;
        });

        public IDataDisplayPanelBase.display Display { get; }
        public IDataDisplayPanelBase.content Content { get; }
        public ICheckBox PlainText { get; }
        public ISerializedDataDisplayPanel.structure Structure { get; }
    }
}
