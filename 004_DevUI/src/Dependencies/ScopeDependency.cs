using DevUI.Dependencies;

namespace DevUI.Dependencies
{
    /// <inheritdoc cref="IScopeDependency"/>
    public class ScopeDependency : IScopeDependency
    {
        /// <inheritdoc/>
        public IDeviceScope Scope { get; set; } = new DeviceScope();
    }
}
