/*
 * Component dependency that supplies a parameter access task for reading and a configuration write
 * task.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Communication;

namespace DevUI.Dependencies
{
    public interface IConfigDependency : IDependency
    {
        ParameterAccessTask ConfigRead { get; }
        ConfigurationWriteTask ConfigWrite { get; }
    }
}
