/*
 * Component dependency that supplies a FirmwareWriteTask through FirmwareTask.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DallaDex.Processing;

namespace DevUI.Dependencies
{
    public interface IFirmwareUpdateDependency : IDependency
    {
        FirmwareWriteTask FirmwareTask { get; }
    }
}
