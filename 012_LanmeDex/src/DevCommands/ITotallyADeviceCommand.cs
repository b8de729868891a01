using NorleRo.Interfaces;

namespace LanmeDex.DevCommands;

/// <summary>
/// Marks what stands for device commands: a single DeviceCommand or a DeviceCommandSequence.
/// </summary>
public interface ITotallyADeviceCommand : IHasName
{
}
