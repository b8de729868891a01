/*
 * Adapts an async delegate over the handle into a protocol step; Execute awaits it and returns its
 * result unchanged, and any exception it throws propagates.
 */
using System;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

internal class ProtocolExecuteAction : ProtocolAction
{
    private readonly Func<ICommHandle, Task<Failable>> input;

    public ProtocolExecuteAction(Func<ICommHandle, Task<Failable>> input)
    {
        this.input = input;
    }

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        return await input(handle);
    }
}
