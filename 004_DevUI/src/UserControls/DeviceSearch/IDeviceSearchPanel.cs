/*
 * Static device search panel plus a DeviceType combo box.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.DeviceSearch;

public interface IDeviceSearchPanel : IStaticDeviceSearchPanel
{
    IComboBox DeviceType { get; }
}
