/*
 * Defines how a device parameter is addressed and described. A subsystem byte and a parameter byte
 * combine into one int ID, computed the same way by the record, DeviceParameter and
 * ParameterDefinition. Parameter takes its address from a ParameterDefinition and adds a value
 * definition, access rules and a description. Parameter<TValue> copies such a parameter and
 * attaches a value. ParameterAccessDefinition turns its flags into a label.
 */
using System.Diagnostics;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.Types;

public record ParameterRecord(byte Subsystem, byte Parameter) : IDeviceParameter
{
	public int ID { get; } = DeviceParameter.IDGenerator(Subsystem, Parameter);
}


public class DeviceParameter(byte subsystem, byte parameter) : IDeviceParameter
{
	public DeviceParameter(ParameterDefinition definition)
		: this((byte)definition.Subsystem, definition.Parameter){}
	public DeviceParameter(Parameter parameter) : this(parameter.Definition){}

	/// <summary>
	/// Subsystem goes in the high byte and parameter in the low, so subsystem 0x12 with parameter
	/// 0x34 gives ID 0x1234; every ID lies between 0 and 0xFFFF.
	/// </summary>
	public static int IDGenerator(byte subystem, byte parameter)
		=> ((subystem << 8) | (parameter));
	public int ID { get; } = IDGenerator(subsystem, parameter);
	public byte Subsystem { get; } = subsystem;
	public byte Parameter { get; } = parameter;
}

public class Parameter : DeviceParameter, IParameterEntry, IEntry
{
	public string Name => Definition.Name;
	public ParameterDefinition Definition { get; init; }
	public DataTypes.ParameterValueDefinition ValueDefinition { get; init; }
	public ParameterAccessDefinition Access { get; init; }
	public string Description { get; set; } = "";

	/// <summary>
	/// Sets only Definition, so ValueDefinition and Access keep their defaults.
	/// </summary>
	internal Parameter(ParameterDefinition definition) : base(definition)
		=> Definition = definition;
	public Parameter(Parameter other)
		: this(other.Definition, other.ValueDefinition, other.Access)
		=> Description = other.Description;
	public Parameter(ParameterDefinition definition, DataTypes.ParameterValueDefinition value, ParameterAccessDefinition access)
		: base(definition)
	{
		Definition = definition;
		ValueDefinition = value;
		Access = access;
	}
	public override string ToString() => Name;
}

[DebuggerDisplay("{Name} {Value}")]
public class Parameter<TValue>(Parameter param, TValue value): Parameter(param), IEntry<TValue>
{
	public TValue Value { get; set; } = value;
}

public record ParameterAccessDefinition
{
	public bool Write { get; init; }
	public bool IsUserParam { get; init; }
	public bool UserWrite { get; init; }
	/// <summary>
	/// IsUserParam takes precedence over Write: user parameters show as User whatever Write holds,
	/// and the rest show as Factory when writable and Runtime when not.
	/// </summary>
	public override string ToString()
	{
		if (IsUserParam)
			return "User";
		else
			return (Write) ? "Factory" : "Runtime";
	}
}

[DebuggerDisplay("{Subsystem} : {Name}")]
public class ParameterDefinition(DeviceSubsystem subsystem, byte ParameterID, string Name): IEntry, IMayHaveName
{
	/// <summary>
	/// The same ID as DeviceParameter.IDGenerator gives the address, so lists and selections keyed
	/// by either match.
	/// </summary>
	public int ID => (int)Subsystem << 8 | Parameter;
	public string Name { get; set; } = Name;
	public DeviceSubsystem Subsystem { get; } = subsystem;
	public byte Parameter { get; } = ParameterID;
	/// <summary>
	/// Without a name, the address in hex is used, so subsystem 3 with parameter 10 is named "0x03
	/// : 0x0A".
	/// </summary>
	public ParameterDefinition(DeviceSubsystem subsystem, byte parameter)
		: this(subsystem, parameter, $"0x{(int)subsystem:X2} : 0x{parameter:X2}"){}
	protected ParameterDefinition(ParameterDefinition other) :
		this(other.Subsystem, other.Parameter, other.Name){}
}
