/*
 * Describes how data transfers are split into packets per connection type: BLE uses 1060-byte
 * packets with MaxPacketAmount 32, and every other type gets the 512-byte default with
 * MaxPacketAmount left at 0.
 */
using IxdaVel.Configuration.Commands;

using NorleRo.Classes;
using IxdaVel.ProtocolFramework;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;

namespace IxdaVel.Communication;

public class DataPacketDefintion : IOptional
{
    /// <summary>
    /// A definition counts as present only when its packet size is nonzero.
    /// </summary>
    public bool HasValue => PacketSize != 0;

    public int PacketSize {get; init;}
    public int MaxPacketAmount { get; init; }
    internal DataPacketDefintion() {}

    public void Deconstruct(out int packetSize, out int maxPackets)
    {
        packetSize = PacketSize;
        maxPackets = MaxPacketAmount;
    }

    public static DataPacketDefintion GetPacketSize(CommType commType)
    {
        if (commType == CommType.BLE) return BLE;
        return Default;
    }

    internal static DataPacketDefintion Default { get; } = new DataPacketDefintion
    {
        PacketSize = 512
    };

    internal static DataPacketDefintion BLE { get; } = new DataPacketDefintion
    {
        PacketSize = 1060,
        MaxPacketAmount = 32
    };


    internal static DataPacketDefintion RF { get; } = new DataPacketDefintion
    {
        PacketSize = 512
    };
}
