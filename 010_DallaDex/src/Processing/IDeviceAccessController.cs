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
        /// The access control shared by every task that works on a device.
        /// </summary>
        IDeviceAccessControl DeviceAccess { get; }
    }
}
