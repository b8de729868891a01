using NorleRo.Classes;

namespace IxdaVel.ProtocolFramework;

/// <summary>
/// The command-first forms of <see cref="ProtocolBuilders"/> that protocol classes call on a
/// command, e.g. <c>cmd.DeviceCommand()</c>; each builds the same step as the static builder.
/// </summary>
public static class ProtocolBuilderExtensions
{
    public static Protocol DeviceCommand(this ByteArray cmd, uint timeout = 0)
        => ProtocolBuilders.DeviceCommand(cmd, timeout);

    public static IProtocolReadAction GetACK(this ByteArray command, uint timeout)
        => ProtocolBuilders.GetACK(command, timeout);

    public static IProtocolAction SendCommandGetACK(this ByteArray command, uint timeout)
        => ProtocolBuilders.SendCommandGetACK(command, timeout);

    public static IProtocolAction SendDataWithCRC(this ByteArray data)
        => ProtocolBuilders.SendDataWithCRC(data);
}
