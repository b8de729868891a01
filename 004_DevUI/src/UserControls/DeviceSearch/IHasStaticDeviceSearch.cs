/*
 * Exposes the static device search panel held by the implementer.
 */
namespace DevUI.UserControls.DeviceSearch
{
    public interface IHasStaticDeviceSearch
    {
        public IStaticDeviceSearchPanel DeviceSearch { get; }
    }
}
