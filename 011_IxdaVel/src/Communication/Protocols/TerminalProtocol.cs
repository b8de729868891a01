/*
 * Base class for terminal protocols. It adds the device DID to each command, sends it, and accepts
 * the reply only when its response code passes and it echoes the command.
 */
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;

namespace IxdaVel.Communication.Protocols;

public class TerminalProtocol : ProtocolCollection
{
  public override CommType CommType => CommType.DRANOVEXComm;

  /// <summary>
  /// The response code is checked first. Then every byte except the last is compared with the
  /// command, so for a 12-byte command only the first 11 bytes must match.
  /// </summary>
  private static CommandAcknowledge didAck = (dev, cmd, response) =>
  {
    if (ResponseChecks.ResponseCode(dev, response).Failed(out var e))
      return e;

    int l = cmd.Length - 1;
    if (!response.Take(l).SequenceEqual(cmd.Take(l)))
      return new ResponseEvaluationException("Echo command missmatch");

    return true;
  };
  protected override byte DID { get; set; } = DeviceDID.HandheldTerminal;
  protected virtual uint ACKNLOWLEDGE_TIMEOUT => 2000;

  public TerminalProtocol() : base() { }

  protected virtual Protocol DIDCommand(ByteArray command)
  {
    ByteList payload = command.Edit();

    // The DID is OR-ed into byte 11 of a 12-byte command. Any other length gets the DID appended,
    // so an 11-byte command becomes 12 bytes.
    if (payload.Count == 12)
      payload[11] |= DID;
    else
      payload.Add(DID);

    return (new IProtocolAction[]{
      SendData(payload).Named("Send Command"),
      GetDIDAck(payload, ACKNLOWLEDGE_TIMEOUT)
    })
    .Run()
    .Named("Handheld Command Setup");
  }

  /// <summary>
  /// Waits for a response exactly as long as the command and judges it with didAck.
  /// </summary>
  protected IProtocolAction GetDIDAck(ByteArray command, uint timeout = 0)
    => GetResponse(command, command.Length, timeout, didAck).Named("Terminal DID ACK");

  private LengthDelegate sameLength
    => cmd => () => cmd().Length;

}
