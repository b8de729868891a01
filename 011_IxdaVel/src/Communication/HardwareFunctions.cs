/*
 * Groups USB hardware helpers in one object; the bootloader-jump helper is created on first
 * access, and the others are created with the object.
 */
using IxdaVel.Communication.Protocols.USB;
using IxdaVel.ProtocolFramework;

using NorleRo.Tracing;
using NorleRo.Types;

namespace IxdaVel.Communication;

public class HardwareFunctions
{
    private Lazy<USBCollarBootloaderJump> bootloader = new();
    public USBCollarBootloaderJump USBCollarBootloader => bootloader.Value;

    public VertexDataDeletion VertexDataDeletion = new();
    public USBActivityMonitor ActivityMonitor { get; } = new();
    public Protocols.DebugCommands DebugProtocol { get; } = new();
}
