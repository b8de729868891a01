/*
 * Shortcuts on an access control that obtain the matching comm through the factory extensions and
 * forward the call: connect a device by identifier, read a parameter list, or send a device
 * command. Each call goes through AddComm with a freshly constructed comm object.
 */
#nullable enable
using System.Reactive.Linq;
using System.Threading.Tasks;
using DallaDex.Communication;
using LanmeDex;
using LanmeDex.Data;
using LanmeDex.DevCommands;
using LanmeDex.DeviceCommands;
using NorleRo.Classes;
using static DallaDex.Log;

namespace DallaDex.Processing
{
    public static class DeviceAccessControlExtensions
    {

        public static Task<Failable<DRANOVEXDevice>> ConnectDevice
            (this IDeviceAccessControl self, NorleRo.Types.IDeviceIdentifier identifier)
            => self.Connect().ConnectDevice(identifier);

        public static Task<Failable<ParameterList>> Read
            (this IDeviceAccessControl self, DRANOVEXDevice device, ParameterList list)
            => self.Parameter().Read(device, list);

        public static Task<Failable> SendDeviceCommand
            (this IDeviceAccessControl self, DRANOVEXDevice device, DeviceCommand command)
            => self.DeviceCommand().SendDeviceCommand(device, command);
    }
}
