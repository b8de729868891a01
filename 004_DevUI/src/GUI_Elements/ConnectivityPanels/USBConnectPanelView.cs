using DevUI.UserControls;
using DevUI.WinForms;
using NorleRo.CleanUp;

namespace DevUI.GUI_Elements.ConnectivityPanels;

/// <summary>
/// Shows the USB devices the controller finds; the device picked in the box is selected on the
/// controller's binding.
/// </summary>
public class USBConnectPanelView : BaseView
{
    public USBConnectPanelView(IUSBConnectPanel panel, IUSBConnectController controller)
    {
        panel.DevicesBinding.Bind(controller.DeviceBinding)
            .DisposeWith(this);
    }
}
