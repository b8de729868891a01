using NorleRo.Classes;
using NorleRo.Reactive;
using IxdaVel.ProtocolFramework;

namespace IxdaVel.Communication
{
    /// <summary>
    /// Device command protocols.
    /// </summary>
    public interface IHasDeviceCommands : IHasProtocols
    {
        /// <summary>
        /// Creates a composite protocol that executes the device specific
        /// command sequence
        /// </summary>
        /// <param name="command">The byte command to execute</param>
        /// <param name="TimeoutMS">The post execution delay in milliseconds</param>
        /// <returns>the <see cref="Protocol"/> for communication with the attached
        /// device</returns>
        Protocol DeviceCommand(ByteArray command, uint TimeoutMS = 0);
        
        /// <summary>
        /// Creates a composite protocol that executes the device speficic commabnd
        /// and reports progress.
        /// </summary>
        /// <param name="cmd">The byte command to execute</param>
        /// <param name="delay">An <see cref="IStream{T}"/> of each delay added as the recieved data changes</param>
        /// <returns>the <see cref="Protocol"/> for communication with the attached
        /// device</returns>
        Protocol DeviceCommand(
            ByteArray cmd, out IStream<DeviceCommandStep> delay);

    }
}
