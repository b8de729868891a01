/*
 * Implemented by panels that contain a device search panel.
 */
namespace DevUI.UserControls.DeviceSearch;

public interface IHasDeviceSearch
{
    IDeviceSearchPanel DeviceSearch { get; }
}
