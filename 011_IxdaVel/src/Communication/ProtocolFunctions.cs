/*
 * Delegate types for deferred hardware calls. Each takes a device and an optional event source
 * used for status and cancellation, and returns a Failable with or without a value.
 */
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    public delegate Task<Failable> HardwareFunction(HardwareIdentifier device,IEventSource? cancelation = null);

    public delegate Task<Failable<TResult>> HardwareFunction<TResult>(
        HardwareIdentifier device, IEventSource? cancelation = null);
}
