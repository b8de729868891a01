/*
 * Dependency that gives access to a ReceptionTestController.
 */
using DevUI.ComponentMarkers;
using DallaDex.Processing;

namespace DevUI.UserControls
{

    public interface IReceptionDependency : IDependency
    {
        public ReceptionTestController ReceptionTest { get; }
    }


}
