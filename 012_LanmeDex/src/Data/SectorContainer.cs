/*
 * Cuts an input byte array into chunks with the given ISectorBatcher and keeps each chunk, in the
 * batcher's order, as a Sector.
 */
using LanmeDex.Serialization;
using NorleRo.Classes;

namespace LanmeDex.Data
{
    public class SectorContainer
    {
        public List<Sector> sectors = new();

        public SectorContainer() { }

        public SectorContainer(ByteArray input, ISectorBatcher SectorBatcher)
        {
            foreach (var s in SectorBatcher.Batch(input))
            {
                sectors.Add(new Sector() { SectorData = s });
            }
        }
    }
}
