/*
 * Delegate that opens a communication handle to the identified device, optionally cancellable, and
 * returns a Failable.
 */
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Driver
{
    public delegate Task<Failable<ICommHandle>> DeviceConnect(
    HardwareIdentifier deviceIdentifier, ICancelRequest? cancel = null);
}
