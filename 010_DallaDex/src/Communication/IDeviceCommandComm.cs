using System.Threading.Tasks;
using LanmeDex;
using LanmeDex.DevCommands;
using LanmeDex.DeviceCommands;
using LanmeDex.Parameters;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace DallaDex.Communication;

/// used for any kind of issueing any kind of device using commands on a device
public partial interface IDeviceCommandComm
{
    /// <summary>
    /// The progress stream is handed out alongside the task so callers can follow a running
    /// command; progress is handed out through the out stream while the command runs.
    /// </summary>
    Task<Failable> SendDeviceCommand(DRANOVEXDevice device, DeviceCommand Command, out IStream<Progress> progress);
}

public static class IDeviceCommandCommExtension
{
    /// <summary>
    /// Overload for callers that do not need the progress stream.
    /// </summary>
    public static Task<Failable> SendDeviceCommand(this IDeviceCommandComm self, DRANOVEXDevice device, DeviceCommand Command) => self.SendDeviceCommand(device, Command, out _);
}
