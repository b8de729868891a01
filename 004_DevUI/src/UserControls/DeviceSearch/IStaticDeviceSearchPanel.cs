/*
 * Device search parts: a label for the found target and a search button.
 */
using DevUI.WinForms;

namespace DevUI.UserControls.DeviceSearch;

public interface IStaticDeviceSearchPanel
{
    ILabel FoundTarget { get; }
    IButton DeviceSearch { get; }
}
