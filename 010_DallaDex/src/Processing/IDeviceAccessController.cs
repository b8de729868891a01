using DallaDex.Communication;
using DallaDex.Communication.Data;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing
{
    /// <summary>
    /// Interaktionen mit dem Gerätezugriff
    /// </summary>
    public interface IDeviceAccessController
    {
        /// <summary>
        /// The launcher of the tasks that work on a device.
        /// </summary>
        IDeviceAccessTaskLauncher DeviceAccess { get; }
    }
}
