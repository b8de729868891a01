/*
 * Component dependency that supplies a ReceptionTestController through ReceptionTest.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Processing;

namespace DevUI.Dependencies
{
    public interface IReceptionDependency : IDependency
    {
        ReceptionTestController ReceptionTest { get; }
    }
}
