/*
 * Two preset edit panel variants: one adds processing and a read-from-device button, the other a
 * recent telemetry combo box.
 */
using DevUI.GUI_Elements;
using DevUI.WinForms;

namespace DevUI.UserControls;

public interface IEditPresetPanel_RF : IEditPresetPanel, IHasProcessingPanel
{
    IButton ReadFromDeviceButton { get; }
}

public interface IEditPresetPanel_Telemetry : IEditPresetPanel
{
    IComboBox RecentTelemetryCombo { get; }
}
