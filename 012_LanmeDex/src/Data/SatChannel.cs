/*
 * Wraps a DM_SatChannel model and reports the model's Length() as its BitCount.
 */
using LanmeDex.DataModel;
using LanmeDex.Models.Data;
using LanmeDex.Serialization;

namespace LanmeDex.Data
{
    public class SatChannel : DRANOVEXData, IBitAligned
    {
        private DM_SatChannel _data = new DM_SatChannel();

        public int BitCount => _data.Length();
    }
}
