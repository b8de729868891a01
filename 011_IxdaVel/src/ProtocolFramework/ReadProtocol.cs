/*
 * Protocol that also yields output bytes. The output getter is evaluated only after Execute
 * succeeds, and a failed run yields its exception instead.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

[DebuggerDisplay("Read: {Name}")]
public class ReadProtocol : Protocol, IProtocolReadAction
{
    private readonly Getter<ByteArray> dataouput;

    /// <summary>
    /// The built protocol always fails with the given exception; its output getter returns a
    /// default-constructed ByteArray.
    /// </summary>
    public static ReadProtocol ReturnError(Exception ex)
    {
        var protocol = new ReadProtocol(() => new());
        protocol.Add(new ProtocolNullAction(ex));
        return protocol;
    }

    public async Task<Failable<ByteArray>> ExecuteRead(ICommHandle handle)
    {
        var result = await Execute(handle);
        return result ? Output : result.Exception;
    }

    public ByteArray Output => dataouput();

    public ReadProtocol(Getter<ByteArray> dataouput)
    {
        this.dataouput = dataouput;
    }
}
