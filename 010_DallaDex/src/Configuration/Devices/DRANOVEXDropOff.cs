using LanmeDex;
using System.Collections.Generic;
using IxdaVel.Driver;
using LanmeDex.Data;
using LanmeDex.Parameters;
using LanmeDex.Types;
using DallaDex.Communication;
using NorleRo.Generics;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Interfaces;

namespace DallaDex.Configuration.Devices
{
    public class DRANOVEXDropOff : DRANOVEXDevice, IConfiguredDevice
    {
        public DRANOVEXDropOff(DRANOVEXDevice device) : base(device)
        {
        }

        // The new settings, which can be written differently
        public DropOffUserSettings                          UserSettings { get; set; } = new DropOffUserSettings();
        /// <summary>
        /// Starts with an empty list, so Data has a value from construction.
        /// </summary>
        public Optional<List<DropOffData>>                  Data { get; } = new(new List<DropOffData>());
        /// <summary>
        /// Both empty until ConfigureFactory succeeds; IsConfigured needs both.
        /// </summary>
        public Optional<DeviceTime>                         SystemTime { get; } = new Optional<DeviceTime>();
        public Optional<ParameterList>                      Telemetry { get; } = new Optional<ParameterList>();

        /// <summary>
        /// The drop-off is reached through the given control device's comm link from now on.
        /// </summary>
        public void SetProxy(ControlDevice proxy) => CommIdentifier = proxy.GetProxyIdentifier(this).CommIdentifier;

    }
}
