using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Threading;
using NorleRo.Types;
using IxdaVel.API;

namespace IxdaVel.Driver.CommHandles
{
    /// <summary>
    /// Responsible for connecting and maintaining a connection with the VAS device via Bluetooth.
    /// </summary>
    public interface IBLEProxyHandle : IProxyHandle
    {
        /// <summary>
        /// Static abstract, so each implementing type supplies its own connect protocols with no
        /// instance needed.
        /// </summary>
        static abstract BLEConnectProtocols Protocols { get; }

        /// <summary>
        /// Besides the answer, reports through the out value a device that must be disconnected,
        /// when there is one.
        /// </summary>
        static abstract bool IsConnected(HardwareIdentifier handle, out Optional<HardwareIdentifier> MustDisconnect);
    }
    /// <summary>
    /// Members are static abstract, so they are reached through a generic type parameter
    /// constrained to this interface, not through an instance.
    /// </summary>
    public interface IProxyHandle
    {
        /// <summary>
        /// Determines if the device is still connected and valid.
        /// </summary>
        static abstract bool IsConnected(HardwareIdentifier handle);

        /// <summary>
        /// Connects to the device via some protocol proxy.
        /// </summary>
        static abstract Task<Failable<ICommHandle>> Connect(ICommHandle BaseHandle, HardwareIdentifier Device, ICancelRequest cancel);
    }
}
