using DallaDex.Processing;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceBuilders
{
    /// <summary>
    /// Builds a deferred device access function that writes the given config; nothing is written
    /// until that function runs.
    /// </summary>
    public interface IConfigWriter<TValue>
    {
        DeviceAccessFunction WriteConfig(TValue config);
    }
    /// <summary>
    /// Erstellt ein Geräts-Instanz passend zu einer gegebenen <see cref="HardwareIdentifier"/>
    /// </summary>
    public interface IDeviceBuilder
    {
        
        /// <summary>
        /// Must be checked before BuildDevice so that only a matching builder is used.
        /// </summary>
        bool CanBuild(HardwareIdentifier id);

        /// <summary>
        /// The builder takes an existing access and does not open one itself.
        /// </summary>
        Task<Failable<DRANOVEXDevice>> BuildDevice(IDeviceAccess access);
    }
}
