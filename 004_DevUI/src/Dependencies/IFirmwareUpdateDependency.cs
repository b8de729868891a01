using DevUI.ComponentMarkers;
using DallaDex.Processing;

namespace DevUI.Dependencies
{
    public interface IFirmwareUpdateDependency : IDependency
    {
        /// <summary>
        /// Task that writes firmware.
        /// </summary>
        FirmwareWriteTask FirmwareTask { get; }
    }
}
