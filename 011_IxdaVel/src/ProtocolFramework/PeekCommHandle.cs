/*
 * Step that hands the communication handle to a synchronous callback on a thread-pool task and
 * reports success; an exception from the callback faults the task.
 */
using System;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

internal sealed class PeekCommHandle : ProtocolAction
{
    private readonly Action<ICommHandle> doWithHandle;

    public PeekCommHandle(Action<ICommHandle> doWithHandle)
    {
        this.doWithHandle = doWithHandle;
    }

    public override Task<Failable> Execute(ICommHandle handle)
    {
        return Task.Run<Failable>(() =>
        {
            doWithHandle(handle);
            return true;
        });
    }
}
