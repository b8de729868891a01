/*
 * A named list of device commands that stands as one device command.
 */
using LanmeDex.DeviceCommands;
using NorleRo.Classes;

namespace LanmeDex.DevCommands;

public sealed class DeviceCommandSequence : NamedList<DeviceCommand>, ITotallyADeviceCommand
{
    public DeviceCommandSequence(string name) : base(name) { }
}
