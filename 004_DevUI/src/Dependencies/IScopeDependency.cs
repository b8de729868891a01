using DevUI.ComponentMarkers;
namespace DevUI.Dependencies
{
    public interface IScopeDependency : IDependency
    {
        /// <summary>
        /// Scope object provided to the component.
        /// </summary>
        IDeviceScope Scope { get; }
    }
}
