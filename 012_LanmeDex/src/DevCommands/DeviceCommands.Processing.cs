/*
 * Merges single commands and command sequences into one flat, named sequence, dropping any item
 * that is neither.
 */
using LanmeDex.DeviceCommands;
using NorleRo.Linq;

namespace LanmeDex.DevCommands;

public static class DeviceCommandTypeExtensions
{
    public static bool IsTotallyValidDeviceCommand(this ITotallyADeviceCommand self) => self is DeviceCommand || self is DeviceCommandSequence;

    /// <summary>
    /// Items keep their input order, and each sequence's commands are appended in place of the
    /// sequence itself.
    /// </summary>
    public static DeviceCommandSequence Flatten(this IEnumerable<ITotallyADeviceCommand> self, string name)
    {
        var seq = new DeviceCommandSequence(name);
        self.Where(item => item.IsTotallyValidDeviceCommand())
            .ForEach(item =>
            {
                if (item is DeviceCommand com) seq.Add(com);
                else if (item is DeviceCommandSequence list) list.ForEach(seq.Add);
            });
        return seq;
    }
}
