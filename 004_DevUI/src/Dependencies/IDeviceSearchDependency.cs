/*
 * Component dependency that supplies a DeviceSearchTask through DeviceSearch.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Communication;

namespace DevUI.Dependencies
{
    public interface IDeviceSearchDependency : IDependency
    {
        DeviceSearchTask DeviceSearch { get; }
    }
}
