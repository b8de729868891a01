using NorleRo.Classes;

namespace LanmeDex.Data
{
    /// <summary>
    /// Cuts raw data into sectors; each batch becomes one Sector of a SectorContainer.
    /// </summary>
    public interface ISectorBatcher
    {
        IEnumerable<ByteArray> Batch(ByteArray input);
    }
}
