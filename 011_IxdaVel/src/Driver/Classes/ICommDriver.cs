using System.Collections.Generic;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Driver.Classes
{
    /// <summary>
    /// Responsible initiating the connection to a device after it has been discoved.
    /// </summary>
    public interface ICommDriver
    {
        /// <summary>
        /// Opens the lowest level communication channel with the device.
        /// </summary>
        /// <param name="identifier">The hardware identifier.</param>
        public Failable<ICommHandle> OpenCommunication(CommIdentifier identifier);


        /// <summary>
        /// Scans for new devices.
        /// </summary>
        /// <returns>The list of new devices.</returns>
        public List<CommIdentifier> Scan();
    }
}
