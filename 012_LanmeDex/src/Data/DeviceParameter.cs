/*
 * Pairs a device parameter definition with its ParameterValue; the second constructor rebuilds one
 * from an existing typed parameter, reusing its Value.
 */
using NorleRo.Attributes;
using NorleRo.Extensions;
using LanmeDex.Types;

namespace LanmeDex.Data;

public class DeviceParameter : Parameter<ParameterValue>
{
    public DeviceParameter(Parameter param, ParameterValue value) : base(param, value)
    {
    }

    public DeviceParameter(Parameter<ParameterValue> legacy) : this(legacy, legacy.Value)
    {

    }
}
