/*
 * Reads a byte count from the handle. The count and timeout come from getters evaluated at
 * execution time, so they reflect state at that moment. A timeout of 0 selects the handle's
 * Receive overload without a timeout. Output holds the received bytes, or an empty array after a
 * failure.
 */
using System;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

public class ReceiveDataAction : ProtocolAction, IProtocolReadAction
{
    protected Getter<int> amountBytes;
    public ByteArray Output { get; protected set; } = new();

    public Getter<uint> TimeoutFunc { get; private set; } = () => 0u;

    /// <summary>
    /// amountBytes stays null here, so a subclass must assign it before Execute is called.
    /// </summary>
    public ReceiveDataAction()
    {
        Name = "Read Data";
    }

    public void SetDynamicTimeout(Getter<uint> timeout)
    {
        TimeoutFunc = timeout;
    }

    /// <summary>
    /// These constructors leave Name empty, so the step takes the shared scope name on its first
    /// run.
    /// </summary>
    public ReceiveDataAction(Getter<int> amountBytes) : this(amountBytes, () => 0u)
    {
    }

    public ReceiveDataAction(Getter<int> amountBytes, Getter<uint> Timeout)
    {
        this.amountBytes = amountBytes;
        TimeoutFunc = Timeout;
    }

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        if (Name == "")
        {
            Name = IProtocolAction.Scope;
        }

        using var _ = Trace.StartActivity(handle, this);
        var amount = amountBytes();
        var localtimeout = TimeoutFunc();
        var res = localtimeout is not 0
                      ? await handle.Receive(amount, Name, localtimeout)
                      : await handle.Receive(amount, Name);
        Output = res.Success ? res.Value : new ByteArray(0);
        return res;
    }

    public async Task<Failable<ByteArray>> ExecuteRead(ICommHandle handle)
    {
        var result = await Execute(handle);
        return result.Success ? Output : result.Exception;
    }
}
