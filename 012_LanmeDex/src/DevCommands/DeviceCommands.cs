/*
 * Holds a single shared instance of each device command definition, created when the class
 * initializes, for callers to reach by name.
 */
namespace LanmeDex.DevCommands;

public static class DeviceCommands {
   public static DeviceCommandDefinition.RunCam RunCam { get; } = new();
   public static DeviceCommandDefinition.Magnetometer Magnetometer { get; } = new();
   public static DeviceCommandDefinition.UHF_Radio Radio { get; } = new();
   public static DeviceCommandDefinition.Firmware Firmware { get; } = new();
}
