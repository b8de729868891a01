/*
 * Holds one sector's raw bytes; Size counts them and Status is the final byte.
 */
using System.Linq;
using NorleRo.Classes;

namespace LanmeDex.Data
{
    public class Sector
    {
        public ByteArray SectorData { get; set; } = new();

        public int Size => SectorData.Count();
        public byte Status => SectorData.Last();
    }

}
