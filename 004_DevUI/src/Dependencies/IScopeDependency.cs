/*
 * Component dependency that supplies an IDeviceScope through Scope.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
namespace DevUI.Dependencies
{
    public interface IScopeDependency : IDependency
    {
        IDeviceScope Scope { get; }
    }
}
