/*
 * Receives a payload followed by a 2-byte CRC, verifies it, and replaces Output with the payload
 * alone. The check uses CRCCheck when set, otherwise CRC-16/CCITT. If a custom check fails, the
 * default one is tried before a ResponseEvaluationException is returned.
 */
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;
using NorleRo.CRC;

namespace IxdaVel.ProtocolFramework;

public class ReceiveCRCDataAction: ReceiveDataAction
{
    /// <summary>
    /// Reads two more bytes than requested: a getter returning 10 receives 12 bytes, 10 of payload
    /// plus the CRC.
    /// </summary>
    private static Getter<int> amountWithCRC(Getter<int> getter) => new (()=>getter()+2);

    private static CRCAlgorithm defaultCheck => CRCAlgorithms.CRC16CCITT;

    public Getter<CRCAlgorithm> CRCCheck { get; set; }

    public ReceiveCRCDataAction(Getter<int> amountBytes) : base(amountWithCRC(amountBytes))
    {
        
    }

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        var result = await base.Execute(handle);
        if (result.Failed) return result;
        var crc_received = Output.Last(2);
        var payload = Output.Take(Output.Length - 2);
        var crc_computed = (CRCCheck is null ? defaultCheck : CRCCheck()).Invoke(payload).ToByteArray()!;
        bool secondchance() => (defaultCheck.Invoke(payload).ToByteArray()!).SequenceEqual(crc_received);
        if (!crc_computed.SequenceEqual(crc_received))
        {
            if (secondchance())
            {
                Log.Information("Custom crc check failed. Recovered with default check.");
            }
            else
            {
                return new ResponseEvaluationException("CRC Error");
            }
        }

        // On a CRC failure this is skipped, so Output still holds the payload plus the CRC.
        Output = payload;
        return true;
    }
}
