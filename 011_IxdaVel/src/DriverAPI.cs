/*
 * Exposes the driver's entry points and a process-wide stream of connection events. Scans are
 * forwarded to DRANOVEXCommDrivers. Status broadcasts reach subscribers through the static Subject
 * via Notify, so every DriverAPI instance shares one event stream.
 */
using System;
using System.Reactive.Subjects;
using IxdaVel.Communication;
using IxdaVel.Driver;
using IxdaVel.Types;
using NorleRo.Reactive;
using NorleRo.Types;

namespace IxdaVel
{
    public struct DeviceConnectionEvent
    {
        public IDeviceIdentifier Device { get; internal set; }
        public CommIdentifier CommIdentifier { get; internal set; }
        public DeviceStatus Status { get; internal set; }
    }

    public static class DeviceConnectionEventExtensions
    {
        public static HardwareIdentifier HardwareIdentifier(this DeviceConnectionEvent self)
            => new HardwareIdentifier(self.Device, self.CommIdentifier);
    }

    /// <summary>
    /// <para> The exposed API of the driver </para>
    /// </summary>
    public class DriverAPI : IDriverAPI
    {
        /// <summary>
        /// Static so that events raised from the extension methods below, which have no instance,
        /// reach subscribers of any instance.
        /// </summary>
        static Subject<DeviceConnectionEvent> connectionSubject = new Subject<DeviceConnectionEvent>();
        public static IDriverAPI Handle = new DriverAPI();

        public void ScanForDevices()
            => DRANOVEXCommDrivers.ScanForDevices();

        public IObservable<DeviceConnectionEvent> ConnectionEvents { get => connectionSubject; }

        public IObservableList<CommPort> CommPorts
        {
            get => DRANOVEXCommDrivers.DetectedCommPorts;
        }

        /// <summary>
        /// Packs the three values into a DeviceConnectionEvent and pushes it to subscribers
        /// synchronously through OnNext.
        /// </summary>
        internal static void Notify(IDeviceIdentifier device, CommIdentifier comm, DeviceStatus status)
            => connectionSubject.OnNext(new DeviceConnectionEvent() { Device = device, CommIdentifier = comm, Status = status });

        public DriverEndpoint DeviceCommands { get; } = new DriverEndpoint();

    }

    static class DriverEventExtensions
    {
        public static void NotifyStatus(this IDeviceIdentifier identifier, CommIdentifier comm, DeviceStatus status)
            => DriverAPI.Notify(identifier, comm, status);

        /// <summary>
        /// Takes the comm identifier from the hardware identifier itself, so scan code only
        /// supplies the status.
        /// </summary>
        public static void BroadCastStatus(this HardwareIdentifier identifier, DeviceStatus status)
            => DriverAPI.Notify(identifier, identifier.CommIdentifier, status);
    }
}
