/*
 * Pairs a data serializer with the qualifier that picks the devices it applies to. DataType is
 * read from the serializer, so Definition must be set before DataType is read.
 */
using LanmeDex.Qualifiers;
using IxdaVel.Types;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using LanmeDex.Types;
using NorleRo.Classes;

namespace LanmeDex.DeviceDataConfiguration.DataRules
{
    public class DeviceDataRule
    {
        public IDeviceQualifier Qualifier { get; }
        public DRANOVEXDataSerializer Definition { get; }

        public VASDataType DataType => Definition.DataType;

        public DeviceDataRule(DRANOVEXDataSerializer definition, IDeviceQualifier qualifier)
        {
            Definition = definition;
            Qualifier = qualifier;
        }
    }


}
