/*
 * Factory extensions that hand a newly constructed comm object to the access control's AddComm and
 * return what it gives back, typed as the comm interface. ConnectComm is the only one configured:
 * its Log is wired to the access control's Notify, so its messages reach the same notifier.
 */
#nullable enable
using Serilog;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using DallaDex.Communication;
using DallaDex.Devices;
using LanmeDex;
using NorleRo.Classes;
using static DallaDex.Log;
using NorleRo.Types;
using static System.Reactive.Linq.Observable;

namespace DallaDex.Processing
{
    public static class DeviceAccessControlFactoryExtensions
    {
        public static IParameterComm Parameter(this IDeviceAccessControl self)
            => self.AddComm<ParameterComm>(new ParameterComm());

        public static IConnectComm Connect(this IDeviceAccessControl self)
            => self.AddComm<ConnectComm>(new ConnectComm { Log = self.Notify });

        public static IDeviceCommandComm DeviceCommand(this IDeviceAccessControl self)
            => self.AddComm<DeviceCommandComm>(new DeviceCommandComm());

        public static IDataComm Data(this IDeviceAccessControl self)
            => self.AddComm<DataComm>(new DataComm());

    }
}
