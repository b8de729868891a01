using System.Threading.Tasks;
using IxdaVel.Driver;
using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Driver
{
    /// <summary>
    /// Controls access to all the Communication Handles in the System
    /// </summary>
    public interface ICommDispatcher
    {
        /// <summary>
        /// Gets or creates a communication handle for the device.
        /// </summary>
        public Task<Failable<ICommHandle>> CreateCommHandle(HardwareIdentifier deviceIdentifier, ICancelRequest cancel);
    }
}
