/*
 * An empty WinForms panel whose component container is created at start-up and released when the
 * panel is disposed.
 */
using System.Windows.Forms;

namespace DevUI.UserControls.ConfigurationPresets.WriteConfiguration;

public class WritePresetPanel : UserControl
{
    private System.ComponentModel.IContainer components;

    public WritePresetPanel()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // Only an explicit dispose releases the container; the finalizer path skips it.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        AutoScaleMode = AutoScaleMode.Font;
    }
}
