using LanmeDex.DeviceCommands;
using LanmeDex.Types;
using NorleRo.Interfaces;

namespace LanmeDex.DevCommands;

/// <summary>
/// Specialized entry point for device command definitions.
/// </summary>
public static class DeviceCommandDefinitions
{
    /// <summary>
    /// Entry point for discovery of command definitions specific to RunCam
    /// developed devices.
    /// </summary>
    public static RunCamDeviceCommands RunCam { get; } = new();

    /// <summary>
    /// Entry point for discovery of specific generic command definitions.
    /// </summary>
    public static GenericDeviceCommands Generics { get; } = new();
}

/// <summary>
/// Entry point for discovery of specific generic command definitions.
/// </summary>
public sealed class GenericDeviceCommands
{
    public UHF_Radio Radio { get; } = new ();

    public sealed class UHF_Radio : DeviceCommandFactoryBase
    {
        /// <summary>
        /// Generic radio commands use the plain subsystem byte, without the 0x80 timeout flag that
        /// withTimeout adds.
        /// </summary>
        protected override byte subsystem => (byte)DeviceSubsystem.UHF_COMMUNICATION;

        /// <summary>
        /// Payload 04 00 00 on UHF_COMMUNICATION, the same bytes as the RunCam radio command of the
        /// same name. Each access builds a new DeviceCommand.
        /// </summary>
        public DeviceCommand SensibilityTest => setFirst(0x04).Named("Sensibility Test");
    }
}
