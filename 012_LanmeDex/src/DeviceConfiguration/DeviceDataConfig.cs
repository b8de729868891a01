/*
 * Serves as the lookup from a device to the serializers it needs. The rule sets are built once, by
 * instantiating DataRuleSet's nested classes into a static list. GetDefinitions asks every set for
 * its matching rule and returns one serializer for each set that matched. TryGetSerializer first
 * narrows the sets to one VASDataType.
 */
using Serilog;
using IxdaVel.Types;
using LanmeDex.Data;
using LanmeDex.DeviceDataConfiguration.DataRules;
using LanmeDex.Types;
using NorleRo.Attributes;
using NorleRo.Linq;
using NorleRo.Reflexions;
using NorleRo.Types;

namespace LanmeDex.DeviceConfiguration
{

    public static class DeviceDataConfig
    {

        public static List<DRANOVEXDataSerializer> GetDefinitions(DRANOVEXDevice device)
        {
            var selection =
                 definitions
                 .SelectNotNull(def => def.TryGetRule(device, out var rule) ? rule : null);

            return selection.Select(r => r.Definition).ToList();

        }

        public static bool TryGetSerializer(VASDataType datatype, DRANOVEXDevice device, out DRANOVEXDataSerializer definition)
        {
            var availableDefinitions = definitions
                .Where(def => def.DataType == datatype);

            var selection =
                availableDefinitions
                .FindDevice(device)
                .SelectNotNull(r => r.Definition);

            // Several rule sets for the same data type can each yield a match. The first one
            // yielded is used and a warning is logged, yet true is still returned.
            if (selection.Any())
            {
                definition = selection.FirstOrDefault();
                if (selection.Count() > 1)
                    Log.Warning($"{device} has ambigous {nameof(DeviceDataConfig)} definition for {datatype}");
                return true;
            }


            definition = null;
            return false;
        }



        /// <summary>
        /// Sets with no accepting rule are dropped rather than returned as nulls.
        /// </summary>
        static IEnumerable<DeviceDataRule> FindDevice(this IEnumerable<DataRuleSet> self, DRANOVEXDevice device)
            => self
            .SelectNotNull(def => def.TryGetRule(device, out var rule) ? rule : null);


        static List<DataRuleSet> getDefined()
        {
            List<DataRuleSet> list = typeof(DataRuleSet).InstantiateNestedClasses<DataRuleSet>();
            return list;
        }
        static List<DataRuleSet> definitions { get; } = getDefined();
    }
}
