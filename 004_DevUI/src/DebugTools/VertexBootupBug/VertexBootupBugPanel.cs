/*
 * Wraps the designer-built label, three buttons and log box as interface views, so
 * IVertexDebugPanel users see ILabel, IButton and ITextField instead of WinForms controls.
 */
using DevUI.Formating;
using DevUI.WinForms;
using System.Windows.Forms;

namespace DevUI.DebugTools.VertexBootupBug;

public partial class VertexBootupBugPanel : UserControl, IVertexDebugPanel
{
    public VertexBootupBugPanel()
    {
        InitializeComponent();

        // Has to come after InitializeComponent, because the controls are null until it creates
        // them.
        Device = lab_Connected.AsInterface();
        GetTelemetry = btn_telemetry.AsInterface();
        GetData = btn_GPS.AsInterface();
        Identify = btn_Identify.AsInterface();
        Log = scrollingRichTextBox1.AsInterface();
    }

    public ILabel Device { get; }
    public IButton GetTelemetry { get; }
    public IButton GetData { get; }
    public IButton Identify { get; }
    public ITextField Log { get; }
}
