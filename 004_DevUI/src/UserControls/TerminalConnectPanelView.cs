/*
 * Binds a terminal connect panel to a TerminalConnectController, so the device and collar
 * selectors follow the controller's terminal and collar sources. When no terminals are bound, the
 * selectors and device-list button are hidden and a "No Terminal Device Connected" label shows
 * instead. The device-list button is enabled and captioned from the stored-collar count. Clicking
 * it disables the button and collar selector until showDeviceList completes.
 */
using LanmeDex;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

using static DevUI.Bindings.BindingControllerExtensions;
using static DevUI.WinForms.ListBindingExtensions;
using static NorleRo.Interfaces.CompletableExtensions;

namespace DevUI.UserControls;

class TerminalConnectPanelView : BaseView {
    private readonly ITerminalConnectPanel
        panel;

    public TerminalConnectPanelView(ITerminalConnectPanel panel, TerminalConnectController controller) {
        this.panel = panel;
        panel.DevicesBinding.Bind(controller.Terminals);
        panel.CollarBinding.Bind(controller.ConnectedTerminalCollars);

        controller.Terminals.BindingChanged(dev => {
            adjustFunctionality(dev.Count() > 0);
        });

        panel.DeviceList.OnClickHandler =
            () => {
                setEnabled(false);
                showDeviceList(controller).OnCompleted(() => setEnabled(true));
            };

        controller.StoredTerminalCollars.BindingChanged(devices => {
            // For example, three stored devices give the caption "Device List (3 Collars)" and an
            // enabled button; none disables it.
            panel.DeviceList.IsEnabled = devices.Count() > 0;
            panel.DeviceList.Caption = $"Device List ({devices.Count()} Collars)";
        });
    }

    private void setEnabled(bool enabled) {
        panel.DeviceList.IsEnabled = enabled;
        panel.CollarBinding.IsEnabled = enabled;
    }

    private ICompletable
        showDeviceList(TerminalConnectController
        controller) {
        return ICompletable.SUCCESS;
    }

    private void adjustFunctionality(bool canOperate) { 
        panel.CollarBinding.IsVisible = canOperate;
        panel.DevicesBinding.IsVisible = canOperate;
        panel.DeviceList.IsVisible = canOperate;
        // The label is the inverse of the selectors, so exactly one of the two shows at a time.
        panel.DeviceLabel.IsVisible = !canOperate;
        panel.DeviceLabel.Caption = "No Terminal Device Connected";
    }
}
