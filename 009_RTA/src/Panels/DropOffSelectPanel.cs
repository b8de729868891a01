/*
 * Lays out two drop-down lists in a two-by-two table, each below its caption: the transmitter on
 * the left and the drop-off on the right. Callers reach the lists only through their IBusComboBox
 * wrappers.
 */
using System.Windows.Forms;
using DevUI.WinForms;

namespace RTA.Panels;

/// <summary>
/// The transmitter and drop-off selectors side by side.
/// </summary>
public class DropOffSelectPanel : UserControl, IDropOffSelectPanel
{
    public IBusComboBox Transmitter { get; }
    public IBusComboBox DropOff { get; }

    private readonly TableLayoutPanel layout = new() { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };

    public DropOffSelectPanel()
    {
        // DropDownList only lets the user pick an existing item; no text can be typed in.
        var cb_transmitter = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        var cb_dropOff = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        layout.Controls.Add(new Label { Text = "Transmitter", AutoSize = true }, 0, 0);
        layout.Controls.Add(new Label { Text = "Drop Off", AutoSize = true }, 1, 0);
        layout.Controls.Add(cb_transmitter, 0, 1);
        layout.Controls.Add(cb_dropOff, 1, 1);
        Controls.Add(layout);

        Transmitter = cb_transmitter.AsInterface();
        DropOff = cb_dropOff.AsInterface();
    }

    /// <summary>
    /// Hides the table, not the control itself, so the panel keeps its place and size in its parent
    /// while its contents disappear.
    /// </summary>
    public void SetVisibility(bool isVisible) => layout.Visible = isVisible;
}
