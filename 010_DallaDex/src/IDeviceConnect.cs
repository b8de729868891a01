using LanmeDex;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex
{
    /// <summary>
    /// Identifies the device behind one hardware identifier; the cancelation source is optional.
    /// </summary>
    public interface IDeviceIdentification
    {

        /// <summary>
        /// Versucht an dem <see cref="HardwareIdentifier"/> ein <see cref="DRANOVEXDevice"/> zu finden. Eine vorhandene Hardwareplatzhalter
        /// werden ersetzt, <see cref="UnconnectedDevice"/>-Platzhalter sind unzulässig.
        /// </summary>
        Task<Failable<DRANOVEXDevice>> IdentifyConnectedDevice( HardwareIdentifier connected,  IEventSource? cancelation=null);
    }
    /// <summary>
    /// Identification that can also list the hardware currently connected.
    /// </summary>
    public interface IDeviceRegistrationDependency: IDeviceIdentification
    {
        Task<List<HardwareIdentifier>> GetConnectedHardware();
    }
    /// <summary>
    /// Tracks which devices are connected and lets callers trigger an update after hardware
    /// changes.
    /// </summary>
    public interface IDeviceRegistration
    {
        Task<IReadOnlyList<ControlDevice>> GetControlDevices();
        Task<List<DRANOVEXDevice>> GetConnectedDevices();
        /// <summary>
        /// Returns only a Task with no result, so any failure has to surface through the task
        /// itself.
        /// </summary>
        Task OnHardwareDevicesChanged();
    }

    /// <summary>
    /// Finds a target from its identifier and builds the device over the connections behind it.
    /// </summary>
    public interface IDeviceConnect
    {
        /// <summary>
        /// Versucht das <paramref name="identifier"/>-Ziel zu finden, anschließend werden die hinteren Hardwareverbindungen genutzt,
        /// um das Ziel-Gerät zu erstellen.
        /// </summary>
        Task<Failable<DRANOVEXDevice>> Connect(IDeviceIdentifier identifier, IEventSource? cancelation = null);
    }
}
