/*
 * Dependency that gives access to a RunCamFunctionalityTestController through its Functionality
 * property.
 */
using DevUI.ComponentMarkers;
using DallaDex.Processing;
using NorleRo.Interfaces;
using NorleRo.Types;

namespace DevUI.UserControls
{
    public interface IFunctionalityDependency : IDependency
    {
        public RunCamFunctionalityTestController Functionality { get; }
    }

}
