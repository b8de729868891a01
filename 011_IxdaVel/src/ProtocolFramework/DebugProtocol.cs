/*
 * Protocol that awaits an arbitrary async callback on the handle and then reports success; an
 * exception from the callback faults the task instead.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;

using IxdaVel.Driver;

using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

public class DebugProtocol : Protocol
{
    private readonly Func<ICommHandle, Task> debugAction;

    public DebugProtocol(Func<ICommHandle, Task> debugAction)
    {
        this.debugAction = debugAction;
    }

    public override async Task<Failable> Execute(ICommHandle handle)
    {
        await debugAction(handle);
        return true;
    }
}
