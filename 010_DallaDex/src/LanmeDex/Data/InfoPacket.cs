/*
 * Parses info packets from device sticks into parameter lists. Each packet class marks byte ranges
 * with attributes and lets BytePositionSerializer fill those fields from the raw data. It then
 * adds each value as a parameter through InfoPacketBase, which skips missing or undeserializable
 * values.
 */
using NorleRo.Classes;
using NorleRo.Types;
using LanmeDex.Types;
using LanmeDex.Parameters;
using LanmeDex.Serialization;
using LanmeDex.Types.Attributes;
using PCB = LanmeDex.Types.ParamType.PCB;
using Version = LanmeDex.Types.ParamType.Version;

namespace LanmeDex.Data;

public class BLEStickInfoPacket : InfoPacketBase
{
	[BytePosition(4,7)]
	public ByteArray? BoardType;
	[BytePosition(26, 28)]
	public ByteArray? FWVersion;
	[BytePosition(40, 42)]
	public ByteArray? BLVersion;

	public BLEStickInfoPacket(ByteArray data) 
	{
		// A class can't pass this by ref, so a local reference is handed to the serializer.
		var _this = this;
		new BytePositionSerializer().Serialize(ref _this, data, data.Length);

		addParameter(ParameterDefinitions.SYSTEM._03_PCBType, BoardType);
		addParameter(ParameterDefinitions.SYSTEM._08_FWVersion, FWVersion);
		addParameter(ParameterDefinitions.SYSTEM._07_BLVersion, BLVersion);
	}
}

public class InfoPacketBase : ParameterList
{
	private ParameterSerializer serializer = new();
	public InfoPacketBase() : base(false) { }
  
	protected void addParameter(Parameter param, ByteArray? value) 
	{
		// Null fields and failed deserializations are dropped, so the list may hold fewer than
		// three parameters.
		if (value != null && serializer.Deserialize(param.ID, value).IsSuccess(out var addable)) Add(addable);
	} 
}



public class RFStickInfoPacket : InfoPacketBase
{
	[BytePosition(4,7)]
	public ByteArray? BoardType;
	[BytePosition(26, 28)]
	public ByteArray? FWVersion;
	[BytePosition(40, 42)]
	public ByteArray? BLVersion;

	public RFStickInfoPacket(ByteArray data)  
	{
		var _this = this;
		new BytePositionSerializer().Serialize(ref _this, data, data.Length);
		var pcbSerializer = new PCB();
		var versionSerializer = new Version();

		// The board bytes are read as a version, wrapped as a RemoteEBox PCB type, then encoded
		// back to PCB bytes for the parameter serializer.
		var parsedPCB = new PCBType(DRANOVEXDeviceType.RemoteEBox, versionSerializer.ToTarget(BoardType)); 

		addParameter(ParameterDefinitions.SYSTEM._03_PCBType, pcbSerializer.FromTarget(parsedPCB));
		addParameter(ParameterDefinitions.SYSTEM._08_FWVersion, FWVersion);
		addParameter(ParameterDefinitions.SYSTEM._07_BLVersion, BLVersion);
	}
}
