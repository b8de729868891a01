/*
 * Send step that passes the bytes through a transform before sending; by default it appends the
 * library's default CRC.
 */
using IxdaVel.Driver;

using NorleRo.Classes;
using NorleRo.CRC;
using NorleRo.Types;

namespace IxdaVel.ProtocolFramework;

public class SendDataWithCRCAction: SendDataAction
{
    /// <summary>
    /// The given transform replaces the default CRC step entirely.
    /// </summary>
    public SendDataWithCRCAction(Getter<ByteArray> bytes, Transform<ByteArray> transform) : this(bytes)
    {
        Input = () => transform(bytes());
    }

    private static Transform<ByteArray> defaultCRC { get; } = CRCAlgorithms.AppendDefaultCRC;

    public SendDataWithCRCAction(Getter<ByteArray> bytes) : base(bytes)
    {
        Input = () => defaultCRC(bytes());
    }
}
