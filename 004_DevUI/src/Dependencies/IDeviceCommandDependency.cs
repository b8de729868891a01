/*
 * Component dependency that supplies a DeviceCommandTask through DeviceCommand.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Communication;

namespace DevUI.Dependencies
{
    public interface IDeviceCommandDependency : IDependency
    {
        DeviceCommandTask DeviceCommand { get; }
    }
}
