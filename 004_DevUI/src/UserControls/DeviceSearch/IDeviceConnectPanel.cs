/*
 * Describes a device connection panel as grouped widget handles: a mode selector, per-mode
 * controls for RF, BLE and USB, and a last-device label.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.DeviceSearch;

public interface IDeviceConnectPanel {
    IComboBox ModeSelect { get; }

    record display(Action RF, Action BLE, Action USB);
    display Display { get; }

    record rfConnect(IComboBox TypeSelect, IButton Connect);
    rfConnect RF { get; }

    record bleConnect(IComboBox Devices, IButton Connect, IButton Refresh, ILabel Info);
    bleConnect BLE { get; }

    IComboBox USB { get; }

    ILabel LastDevice { get; }

}
