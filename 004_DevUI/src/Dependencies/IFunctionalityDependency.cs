/*
 * Component dependency that supplies a RunCamFunctionalityTest through Functionality.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Processing;

namespace DevUI.Dependencies
{
    public interface IFunctionalityDependency : IDependency
    {
        RunCamFunctionalityTest Functionality { get; }
    }
}
