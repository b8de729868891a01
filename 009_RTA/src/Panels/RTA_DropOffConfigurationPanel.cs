/*
 * Builds the drop-off configuration view from plain WinForms controls and hands each one out
 * through its interface wrapper. Callers hold the wrappers and never touch the controls. The panel
 * serves as its own IDropFireSettingsPanel, so FireSettings returns the panel itself, while
 * Settings returns the embedded fire-mode control.
 */
using System.Windows.Forms;
using DevUI.Bindings;
using DevUI.Controls;
using DevUI.WinForms;
using ReleaseTransmitterApp.UseCases.DropOffContext.Panels;

namespace RTA.Panels;

/// <summary>
/// The drop-off's device time with its write button, its configuration tree, and its fire
/// settings with the write button and the line that reports on the write.
/// </summary>
public class RTA_DropOffConfigurationPanel : UserControl, IDropOffConfigPanel, IDropFireSettingsPanel
{
    public SharedPanels.TimePanel Time { get; }
    public ITreeView ConfigTree => treeViewConfig;
    public IDropFireSettingsPanel FireSettings => this;
    public IDropOffFireConfiguration Settings => fireSettings;
    public IButton WriteButton { get; }
    public ILabel WriteInfo { get; }

    private readonly BindableTreeView treeViewConfig = new() { Dock = DockStyle.Fill };
    private readonly RTA_FireDropOffSettings fireSettings = new() { Dock = DockStyle.Top };

    public RTA_DropOffConfigurationPanel()
    {
        var lab_time = new Label { AutoSize = true };
        var btn_writeTime = new Button { Text = "Set Time", AutoSize = true };
        var btn_write = new Button { Text = "Write", AutoSize = true };
        var lab_writeInfo = new Label { AutoSize = true };

        var time = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        time.Controls.AddRange([new Label { Text = "Device Time (UTC)", AutoSize = true }, lab_time, btn_writeTime]);
        var write = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
        write.Controls.AddRange([btn_write, lab_writeInfo]);

        // Docking is resolved from the last control added to the first. So write takes the bottom
        // edge, time then takes the top, fireSettings docks beneath time, and the tree fills what
        // is left. Adding the tree later would let it cover the others.
        Controls.Add(treeViewConfig);
        Controls.Add(fireSettings);
        Controls.Add(time);
        Controls.Add(write);

        Time = new(Time: lab_time.AsInterface(), Set: btn_writeTime.AsInterface());
        WriteButton = btn_write.AsInterface();
        WriteInfo = lab_writeInfo.AsInterface();
    }
}
