/*
 * Sends bytes from a getter through the handle, taking them at execution time so they reflect
 * current state. Name, by default Send Data, labels the transfer and the trace.
 */
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

public class SendDataAction : ProtocolAction
{
    protected Getter<ByteArray> Input { get; set; } = () => new ByteArray();
    public SendDataAction(Getter<ByteArray> Bytes)
    {
        Name = "Send Data";
        Input = Bytes;
    }

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        if (Name == "")
        {
            Name = IProtocolAction.Scope;
        }

        using var _ = Trace.StartActivity(handle, this);
        var input = Input();
        return await handle.Send(input, Name);
    }
}
