using System.Windows.Forms;
using DevUI.WinForms;
using RTA.Panels;

namespace ReleaseTransmitterApp.UseCases;

/// <summary>
/// The info text of a device with the button that saves it.
/// </summary>
public class InfoFilePanel : UserControl, IInfoFilePanel
{
    public ITextField InfoText { get; }
    public IButton SaveTextButton { get; }

    public InfoFilePanel()
    {
        var rtb_info = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        var btn_save = new Button { Text = "Save Info File", Dock = DockStyle.Bottom };
        Controls.Add(rtb_info);
        Controls.Add(btn_save);

        InfoText = rtb_info.AsInterface();
        SaveTextButton = btn_save.AsInterface();
    }
}
