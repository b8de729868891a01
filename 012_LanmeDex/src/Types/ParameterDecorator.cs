/*
 * Wraps a DeviceParameter under a settable name, forwarding its ID, subsystem and parameter bytes
 * to the wrapped entry.
 */
using NorleRo.Interfaces;

namespace LanmeDex.Types;

public class ParameterDecorator : IEntry, IParameterEntry, IDeviceParameter
{
	public required DeviceParameter entry;
	public required string Name { get; set; }
	public int ID => entry.ID;
	public byte Subsystem => entry.Subsystem;
	public byte Parameter => entry.Parameter;
}
