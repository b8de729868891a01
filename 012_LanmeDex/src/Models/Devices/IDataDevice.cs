using NorleRo.Types;

#nullable enable
namespace LanmeDex.Models.Devices;

/// <summary>
/// Represents a device storing data.
/// </summary>
public interface IDataDevice:IDevice
{
    /// <summary>
    /// Tokens for the data the device holds.
    /// </summary>
    List<DRANOVEXDataToken> AvailableData { get; }
}
