/*
 * Helpers for presenting telemetry parameters: grouping a list by subsystem in key order, merging
 * user parameters over factory ones, and rendering values. Values using an enum serializer render
 * as "[value] name", and all others render as their text. A value whose bytes are all 0xFF counts
 * as unset, both in isDefined and when a user value would replace a factory value.
 */
using System.Diagnostics.CodeAnalysis;
using DallaDex.Communication;
using LanmeDex.Data;
using LanmeDex.Parameters.Parsers;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Formatters;
using NorleRo.Linq;

namespace DallaDex.Classes;

public sealed class TelemetryFilePrinter
{
    public string GetConfigText(DeviceTelemetry telemetry)
    {
        return "";
    }

    public List<GroupedParameter> GroupBySubsytem(ParameterList list)
    {
        return list
            .GroupBy(p => p.Definition.Subsystem)
            .OrderBy(g => g.Key)
            .Select(g =>
            {
                var parameters = new ParameterList(false);
                // Each group is copied into its own list, so the result does not share the source
                // list.
                parameters.Add(g.ToArray());
                return new GroupedParameter { Subsystem = g.Key, Parameters = parameters };
            })
            .ToList();
    }

    /// <summary>
    /// Param is defined and not all 0xFF
    /// </summary>
    public bool isDefined(ParameterList list, Parameter id,
        [NotNullWhen(true)] out Parameter<ParameterValue>? value)
    {
        // The short-circuit guarantees ContainsID has filled value before its data is inspected.
        return 
            list.ContainsID(id,out value) && 
            !value.Value.Data.AllFF() ;
    }

    public record GroupedParameter
    {
        public DeviceSubsystem Subsystem { get; init; }
        public ParameterList Parameters { get; init; }
    }

    public ParameterList MergeUserWithFactory(DeviceTelemetry _tel)
    {
        var userParams = _tel.UserParamter;
        var factoryParams = _tel.FactoryParameter;

        var res = new ParameterList(false);

        // Factory entries go in first so that matching user entries update them.
        res.Add( factoryParams.ToArray());

        var resultList = res;

        foreach (var p in userParams)
        {
            // A user parameter is added when no factory entry has its ID, even if it is all 0xFF.
            // When an entry exists, it replaces it only if its data is not all 0xFF, so an
            // all-0xFF user value never overwrites a factory value.
            if (!resultList.ContainsID(p, out var existing) || !p.Value.Data.AllFF())
            {
                resultList.AddOrUpdate(p);
            }
        }

        return resultList;
    }

    public string DisplayValue(Parameter<ParameterValue> value)
    {
        if (value.ValueDefinition.Serializer is ParameterEnumSerializer pDec)
        {
            return EnumValueDisplay(value, pDec);
        }

        return value.Value.Text;
    }

    public string EnumValueOptions(ParameterEnumSerializer serializer)
    {
        // Each entry becomes the quoted value, a colon and its name. Entries are joined with
        // commas and no spaces.
        var vs = serializer.Values.SelectFriendly(v => $"'{v.Value}': {v.Name}");
        return string.Join(',', vs);
    }

    public string EnumValueDisplay(Parameter<ParameterValue> pValue, ParameterEnumSerializer serializer)
    {
        // The raw bytes are read as an integer and looked up. A number with no matching entry
        // falls back to the value's own text.
        if (!serializer.Values.IsDefined(pValue.Value.Data.ToInt(), out var found))
        {
            return pValue.Value.Text;
        }

        return $"[{found.Value}] {found.Name}";
    }
}
