/*
 * Formats telemetry parameters as one text block per subsystem, using the shared printer to merge
 * user with factory parameters and group them.
 */
using DallaDex.Communication;
using LanmeDex.Parameters.Parsers;
using LanmeDex.Types;
using NorleRo.Formatters;
using NorleRo.Formating;

namespace DallaDex.Classes
{
    public class InfoFileTextGenerator : TelemetryTextGenerator
    {

        readonly DeviceTelemetry telemetry = default!;
        public override string GenerateText(DeviceTelemetry input)
        {
            return "";
        }

        private string GetConfigText(DeviceTelemetry telemetry)
        {
            var mergedList = printer.MergeUserWithFactory(telemetry);
            var groupedTest = printer.GroupBySubsytem(mergedList);
            // Width comes from the longest name in the whole merged list, so values line up across
            // every subsystem block, not only within one.
            var maxLength = mergedList.SelectNames().Max(n => n.Length);

            var paramterBlocks = groupedTest.Select(g => AsParameterBlock(g, maxLength));
            return string.Join("\n\n", paramterBlocks);
        }

        private string AsParameterBlock(TelemetryFilePrinter.GroupedParameter group, int MaxLength)
        {
            ToString<Parameter> parameterName = p => p.Name.PadRight(MaxLength);
            ToString<Parameter<ParameterValue>> ParameterValue = printer.DisplayValue;
            // Each line is a tab, the padded name, two tabs and the value; with names Gain and
            // Offset the width is 6 and Gain becomes 'Gain  '.
            ToString<Parameter<ParameterValue>> parameterLine = p => "\t" + parameterName(p) + "\t\t" + ParameterValue(p);

            var assembledParameters = group.Parameters.SelectFriendly(parameterLine);
            // A block is the subsystem heading, a blank line and its parameter lines; blocks are
            // joined by a further blank line.
            return $"{group.Subsystem}\n\n{string.Join("\n", assembledParameters)}";
        }

    }
}
