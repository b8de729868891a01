using System.Threading.Tasks;
using DallaDex.AppInstaller.GitPackages;
using DallaDex.Configuration;
using DallaDex.Data;
using DallaDex.DataAccess;
using DallaDex.Processing;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex
{

    /// <summary>
    /// Hardware discovery and identification; results come back as Failable, so failures are
    /// returned rather than thrown.
    /// </summary>
    public interface IContentServices
    {
        /// <summary>
        /// Führt eine hardwareabhängige Geräteerkennung aus. Der <paramref name="identifier"/> muss explizit zu einem von der
        /// übergebenen Hardwareklasse führen.
        /// </summary>
        /// <returns>Mithilfe der <see cref="HardwareIdentifier"/> kann ein Netzwerkbaum gebildet werden, die Daten stellen die
        /// IDs der jeweiligen übergeordneten Geräte</returns>
        Task<Failable<HardwareIdentifier>> FindHardware(IDeviceIdentifier identifier);

        /// <summary>
        /// Returns a read-only list, so callers cannot change the list they receive.
        /// </summary>
        Task<IReadOnlyList<ControlDevice>> GetControlDevices();

        /// <summary>
        /// Verbindet mit dem <see cref="IDeviceIdentifier"/>, dabei werden die hinteren Hardwareschichten übernommen,
        /// auf der vordersten Schicht wird nach neuer Hardware gesucht.
        /// </summary>

        Task<Failable<DRANOVEXDevice>> IdentifyConnectedHardware(HardwareIdentifier hardware, IEventSource? cancelation = null);
    }
}
