/*
 * Defines the callback shapes for protocol steps: actions run on an ICommHandle and report success
 * through Failable, read actions also return bytes, and acknowledge callbacks check a device's
 * response, sometimes alongside the command that was sent.
 */
using System;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using IxdaVel.Driver;

namespace IxdaVel.ProtocolFramework
{
    public delegate Failable Acknowledge(HardwareIdentifier device, ByteArray response);
    public delegate Failable CommandAcknowledge(HardwareIdentifier device, ByteArray command, ByteArray response);
    public delegate Task<Failable> ProtocolDelegate(ICommHandle comm);
    public delegate Task<Failable<ByteArray>> ReadProtocolDelegate(ICommHandle comm);

    public interface IProtocolReadAction : IProtocolAction, IMayHaveName, IHasName
    {
        /// <summary>
        /// Set if Type is ProtocolActionType.Read
        /// </summary>
        ByteArray Output { get; }
        Task<Failable<ByteArray>> ExecuteRead(ICommHandle handle);
    }

    /// <summary>
    /// Computes a packet's length from the response bytes.
    /// </summary>
    public delegate int PacketLengthDelegate(ByteArray response);

    public delegate Getter<int> LengthDelegate(Getter<ByteArray> array);
}
