/*
 * Pairs an owning DRANOVEXDevice with a single VASDataPage as get-only properties.
 */
using DallaDex.Configuration.DeviceBuilders;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;

namespace DallaDex.Communication.Data
{
    public class DRANOVEXDataResult
    {
        public DRANOVEXDevice Owner { get; }
        public VASDataPage Data { get; }
    }
}
