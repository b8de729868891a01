/*
 * Deletes stored collar data over USB. cmdMap ties each deletable data type to a subsystem and
 * data index, GetCommand packs these into a 7-byte erase command, DeleteData sends one and waits
 * up to 10 s for its echo, and DeleteAllData chains one deletion per mapped type with a progress
 * report after each.
 */
using IxdaVel.Types;
using NorleRo.Interfaces;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;

namespace IxdaVel.Communication.Protocols.USB;

public sealed class VertexDataDeletion
{
	enum ssid
	{
		System		= 1,
		GPS			= 2, 
		Mortality	= 6,
		Iridium		= 7, 
		Sensors		= 10
	}

	const byte ERASE = 1;
	const byte DEVICECOMMAND_WITH_DID = (byte)USBCommand.DeviceCmd;
	const uint DELETION_TIMEOUT = 10000;

	class CmdMapping
	{
		public ssid Subsystem;
		public byte DataIndex;

		public static implicit operator CmdMapping((ssid, byte) item)
			=> new CmdMapping {
				DataIndex = item.Item2,
				Subsystem = item.Item1
			};
	};

	static Dictionary<VASDataType, CmdMapping> cmdMap = new() 
	{
		{ VASDataType.GPS,			(ssid.GPS, 0) },
		{ VASDataType.ACC,			(ssid.Mortality, 0) },
		{ VASDataType.Mortality,	(ssid.Mortality, 1) },
		{ VASDataType.Activity,		(ssid.Mortality, 2) },
		{ VASDataType.Proximity,	(ssid.Sensors, 1) },
		{ VASDataType.VIT,			(ssid.Sensors, 2) },
		{ VASDataType.Separation,	(ssid.Sensors, 3) },
		{ VASDataType.MIT,			(ssid.Sensors, 4) },
		{ VASDataType.CSQ,			(ssid.Iridium, 0) },
		{ VASDataType.DebugLog,		(ssid.System, 11) },
	};
	
	/// <summary>
	/// Byte 0 is the device command, byte 1 the subsystem, byte 2 the erase value 1 and byte 3 the
	/// data index; bytes 4–6 are not set here. Activity gives subsystem 6, index 2.
	/// </summary>
	CommandArray GetCommand(CmdMapping cmd) => new CommandArray(7)
		.Set(0, 1, DEVICECOMMAND_WITH_DID, Endian.Big)
		.Set(1, 1, cmd.Subsystem)
		.Set(2, 1, ERASE, Endian.Big)
		.Set(3, 1, cmd.DataIndex, Endian.Big);
	
	public Protocol DeleteAllData(Action<Progress>? progressTracker = null)
	{
		progressTracker ??= _ => { };

		// Progress runs from 0 to the map size of 10: Current 0 is reported first, then 1 to 10
		// after each deletion, since i is read when each step is built.
		var total = cmdMap.Count;
		var i = 1;

		Func<int, IProtocolAction> ProgressSequence = index => ProtocolBuilders.Do(() => progressTracker(new Progress { Start = 0, Current = index, End = total }));

		var sequence = new ProtocolActionComposite
		{
			ProgressSequence(0)
		};

		foreach (var (type, _) in cmdMap)
			sequence.Add(ProtocolBuilders.Run(DeleteData(type), ProgressSequence(i++))
				.Named($"Delete {type} data"));

		var protocol = new Protocol();
		protocol.Add(sequence);
		return protocol.Named("Delete all Collar data USB");
	}

	public Protocol DeleteData(VASDataType dataType)
	{
		// A type absent from the map yields a protocol built from a NotSupportedException instead
		// of a command.
		if (!cmdMap.TryGetValue(dataType, out var command))
			return new NotSupportedException($"{dataType} can not be deleted");
		var cmd = GetCommand(command);

		return ProtocolBuilders.Run(
			ProtocolBuilders.SendData(cmd),
			ProtocolBuilders.GetEchoACK(cmd, DELETION_TIMEOUT)
			).Named($"Delete {dataType} usb");
	}
}
