/*
 * Step whose bytes come from an async delegate over the handle. Execute and ExecuteRead each
 * invoke the delegate again. Both store the value in Output only on success, so a failure leaves
 * the previous Output in place.
 */
using System;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

public class ReturnDataAction : ProtocolAction, IProtocolReadAction
{
    public ByteArray Output { get; private set; } = new();

    private readonly Func<ICommHandle, Task<Failable<ByteArray>>> invocation;

    public ReturnDataAction(Func<ICommHandle, Task<Failable<ByteArray>>> invocation)
    {
        this.invocation = invocation;
    }

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        var supply = await invocation(handle);
        if (supply)
        {
            Output = supply;
        }

        return supply;
    }

    public async Task<Failable<ByteArray>> ExecuteRead(ICommHandle handle)
    {
        var supply = await invocation(handle);
        if (supply)
        {
            Output = supply;
        }

        return supply;
    }
}
