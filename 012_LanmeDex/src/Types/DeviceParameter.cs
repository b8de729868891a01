/*
 * Pairs a subsystem and parameter address with a non-null value, given directly or taken from an
 * existing address.
 */
using NorleRo.Interfaces;

namespace LanmeDex.Types;

public class DeviceParameter<TValue>(byte subsystem, byte parameter, TValue value)
	: DeviceParameter(subsystem, parameter)
	, IHasValue<TValue> where TValue : notnull
{
	public TValue Value { get; } = value!;
	public DeviceParameter(DeviceParameter other, TValue value)
		: this(other.Subsystem, other.Parameter, value) { }
}
