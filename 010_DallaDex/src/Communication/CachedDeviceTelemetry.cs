/*
 * Caches the most recent user and factory parameter lists for one device and tracks which of their
 * parameters have been invalidated. The constructor and UpdateValues store values by list kind.
 * Invalidate adds parameters to the matching invalidated selection. UpdateValues removes them
 * again when fresh values arrive. GetCachedParameter returns cached parameters filtered against
 * that selection. The two flags record whether a telemetry-sourced list of each kind has been
 * stored.
 */
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace DallaDex.Communication;

internal sealed class CachedDeviceTelemetry : DeviceTelemetry
{
    private bool userSet = false;
    private bool factorySet = false;

    public Selection InvalidatedUserParameter { get; set; } = new();
    public Selection InvalidatedFactoryParameter { get; set; } = new();

    public CachedDeviceTelemetry(ParameterList? list, bool isTelemetry)
    {
        if (list.IsUserParameter)
        {
            UserParamter = list;

            if (isTelemetry) userSet = true;
        }
        else
        {
            FactoryParameter = list;

            if (isTelemetry) factorySet = true;
        }
    }

    /// <summary>
    /// Stays false for a kind until a list of that kind is stored with isTelemetry set, either in
    /// the constructor or in UpdateValues.
    /// </summary>
    public bool TelemetryIsSet(ParameterList list) => list.IsUserParameter ? userSet : factorySet;

    public ParameterList GetCachedParameter(ParameterList list)
    {
        var telemetry = list.IsUserParameter ? UserParamter : FactoryParameter;

        var selection = list.IsUserParameter ? InvalidatedUserParameter : InvalidatedFactoryParameter;

        // A telemetry request takes the whole cached list; any other request is first narrowed to
        // the requested parameters.
        var request = list.IsTelemetryList() ? telemetry : telemetry.ApplySelection(list);

        var remaining = request.Filter(selection);

        ParameterList result = new(list.IsUserParameter);
        result.Add(remaining.ToArray());
        return result;
    }

    /// Update telemetry parameter list
    public void UpdateValues(ParameterList list, bool isTelemetry)
    {
        // Telemetry Set valid
        if (isTelemetry)
        {
            if (list.IsUserParameter) userSet = true;
            else factorySet = true;
        }

        var el = list.IsUserParameter ? UserParamter : FactoryParameter;
        var sel = list.IsUserParameter ? InvalidatedUserParameter : InvalidatedFactoryParameter;

        list.ForEach(p =>
        {
            // Clearing the invalidation before storing the value lets GetCachedParameter return
            // the fresh value again.
            sel.Remove(p.ID);

            el.AddOrUpdate(p);
        });
    }

    internal void Invalidate(ParameterList list)
    {
        if (list.IsUserParameter)
            InvalidatedUserParameter = InvalidatedUserParameter.Concat(list);
        else
            InvalidatedFactoryParameter = InvalidatedFactoryParameter.Concat(list);
    }
}
