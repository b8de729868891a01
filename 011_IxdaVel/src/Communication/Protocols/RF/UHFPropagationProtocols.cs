/*
 * Builds UHF send and listen protocols around a 7-byte command: byte 0 is the opcode, bytes 1–4
 * the big-endian frequency and bytes 5–6 a big-endian 16-bit value, the timeout for listening or
 * the message length for sending. Device failure codes in the reply are translated through
 * ErrorCodes.
 */
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace IxdaVel.Communication.Protocols.RF;
public sealed class UHFPropagationProtocols
{
	const byte CMD_PROPAGATE_TX = 0xD2; // 210

	const byte CMD_PROPAGATE_RX	= 0xD1; // 209
	const int CMD_LENGTH = 7;
	const uint TIMOUT = 2000;

	/// <summary>
	/// Codes not listed fall back to their decimal number as text.
	/// </summary>
	static string ErrorCodes(byte code) => code switch
	{
		0x02 => "MSG_PARAMETER_ERROR",
		0x0C => "MSG_PARAM_LENGTH_ERROR",
		0x09 => "MSG_TX_FAILED",
		0x14 => "Nothing Received",
		_ => $"{code}"
	};

	public ReadProtocol ReceiveUHF(uint timout, int RXFrequency)
	{
		var cmd = new CommandArray(CMD_LENGTH)
			.Set(0, CMD_PROPAGATE_RX)
			.Set(1, 4, RXFrequency.ToByteArray(4, Endian.Big))
			.Set(5, 2, timout.ToByteArray(2, Endian.Big));

		// Index 5 of the received header gives the byte count read next; both header and data
		// waits use three times the listen timeout, so a 2000 ms listen allows 6000 ms each.
		var response = ProtocolBuilders.Run(
			ProtocolBuilders.SetupCommand(cmd, 1000),
			ProtocolBuilders.ReceivePacketHeaderACK(cmd, timout * 3, l => l[5], out var expectedBytes, ResponseChecks.TranslatedResponseCode(ErrorCodes)),
			ProtocolBuilders.ForwardOutput(ProtocolBuilders.ReceiveData(expectedBytes, timout * 3), out var UHFBytes));

		return response.SetOutput(UHFBytes).Named("Listen UHF");
	}

	public Protocol SendUHF(ByteArray Message, int TXFrequency)
	{
		var cmd = new CommandArray(CMD_LENGTH)
			.Set(0, CMD_PROPAGATE_TX)
			.Set(1, 4, TXFrequency.ToByteArray(4, Endian.Big))
			.Set(5, 2, Message.Length.ToByteArray(2, Endian.Big));

		return ProtocolBuilders.Run(
			ProtocolBuilders.SetupCommand(cmd, 1000),
			ProtocolBuilders.SendData(Message),
			ProtocolBuilders.GetACK(cmd, TIMOUT, ResponseChecks.TranslatedResponseCode(ErrorCodes))
		).Named("Propagate TX UHF");
	}
}
