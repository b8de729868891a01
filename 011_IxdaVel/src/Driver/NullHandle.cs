/*
 * Implements ICommHandle with no device behind it: it reports closed and UNDEFINED, flush and
 * dispose do nothing, and the named Send and Receive complete with a NotImplementedException
 * failure.
 */
using System;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Driver;

internal class NullHandle : ICommHandle
{
    public bool IsOpen => false;

    public HardwareIdentifier ConnectedDevice { get; } = HardwareIdentifier.UNDEFINED;
    public CommIdentifier CommIdentifier => ConnectedDevice.CommIdentifier;

    public void Dispose() {}


    public Task ReadFlush()
    {
        return Task.CompletedTask;
    }

    public async Task<Failable<ByteArray>> Receive(int cnt, string name, uint TimeoutMS = 0)
    {
        // Task.Delay(0) returns a completed task, so the method finishes synchronously.
        await Task.Delay(0);
        return new NotImplementedException("Null Handle Called");
    }

    public async Task<Failable> Send(ByteArray cmd, string name)
    {
        await Task.Delay(0);
        return new NotImplementedException("Null Handle Called");
    }
}
