/*
 * Declares a dispatcher that opens a communication handle for a hardware identifier
 * asynchronously. The call can be cancelled, and the handle comes back wrapped in a Failable.
 */
using System.Threading.Tasks;
using IxdaVel.Driver;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    public interface ICommDispatcher
    {
        Task<Failable<ICommHandle>> CreateCommHandle(HardwareIdentifier deviceIdentifier, ICancelToken cancel);
    }
}
