using DevUI.DataDisplay;
using DevUI.WinForms;

namespace DevUI.UserControls.ReadData
{
    /// <summary>
    /// Raw data tab of the data display: the choice of how the pages are interpreted, a button
    /// that saves the binary, and the text output.
    /// </summary>
    public class RawDataDisplayPanel : UserControl, IRawDataDisplayPanel
    {
        private readonly ComboBox cb_Interpreter = new() { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly Button btn_SaveBinary = new() { Text = "Save Binary", AutoSize = true, UseVisualStyleBackColor = true };
        private readonly RichTextBox rtb_Output = new() { Dock = DockStyle.Fill, ReadOnly = true, WordWrap = false, Font = new Font(FontFamily.GenericMonospace, 9F) };

        public RawDataDisplayPanel()
        {
            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.AddRange([cb_Interpreter, btn_SaveBinary]);
            Controls.Add(rtb_Output);
            Controls.Add(top);
            PageInterpreter = cb_Interpreter.AsInterfaceOld();
            SaveBinary = btn_SaveBinary.AsInterface();
            Output = rtb_Output.AsInterface();
        }

        public IComboBox PageInterpreter { get; }
        public IButton SaveBinary { get; }
        public ITextField Output { get; }
    }
}
