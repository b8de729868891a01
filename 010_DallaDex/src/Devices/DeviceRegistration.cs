/*
 * Keeps the registry of identified devices and turns connection reports into device objects and
 * status events. Reports come from three sources: the driver, the static Connect call, and the
 * shared stub subject, which already sends finished events. The first two pass through
 * DeviceConnectedHandler, which checks the shared filter, reuses a registered device or builds a
 * new one through DeviceBuilder, stores it and publishes the status. RegisterDevice builds or
 * reuses a device on demand without publishing anything. Builds run one at a time under a lock on
 * the builder.
 */
#nullable enable

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using IxdaVel;
using IxdaVel.Communication;
using IxdaVel.Driver;
using IxdaVel.Types;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Linq;
using static DallaDex.Log;
using NorleRo.Reactive;
using NorleRo.Types;
using Serilog;
using static NorleRo.CleanUp.Disposables;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Configuration;
using DallaDex.Processing;

namespace DallaDex.Devices
{
    public class DeviceRegistration
    {
        SemaphoreSlim ActiveRegistration = new SemaphoreSlim(1);
        static IDriverAPI driver = DriverAPI.Handle;
        /// <summary>
        /// Keyed by hardware identifier; isRegistred re-keys an entry when the same device shows up
        /// under another identifier.
        /// </summary>
        ConcurrentDictionary<HardwareIdentifier, DRANOVEXDevice> registration = new ConcurrentDictionary<HardwareIdentifier, DRANOVEXDevice>();

        IDeviceBuilder DeviceBuilder;
        List<Configuration.DeviceBuilders.IDeviceConfiguration> DeviceConfiguration = new List<Configuration.DeviceBuilders.IDeviceConfiguration>();

        Dictionary<HardwareIdentifier, HardwareIdentifier> mapper = new();

        static Subject<HardwareIdentifier> _mockConnect =
            new Subject<HardwareIdentifier>();

        /// <summary>
        /// Every instance subscribes in its constructor, so each one handles the identifier as a
        /// Connected report; instances created after a call do not see it.
        /// </summary>
        public static void Connect(HardwareIdentifier id) => _mockConnect.OnNext(id);

        internal static DriverEndpoint API => driver.DeviceCommands;
        /// <summary>
        /// Receives both the events published by NotifyStatus and those forwarded from the stub.
        /// </summary>
        ISubject<DRANOVEXDeviceConnectionStatus> connectionEvents { get; } = new Subject<DRANOVEXDeviceConnectionStatus>();
        public IObservable<DRANOVEXDeviceConnectionStatus> ConnectionEvents => connectionEvents;

        /// <summary>
        /// Builds release transmitters; hears the driver, the mock connect and the virtual devices'
        /// stub.
        /// </summary>
        public DeviceRegistration()
        {
            DeviceBuilder = new SolutionBuilder { new ReleaseTransmitterBuilder() };
            driver.ConnectionEvents.Subscribe(onDriverConnectionEvent);
            _mockConnect.Subscribe(onMockConnect);
            // The instance's subject is the observer here, so events pushed to the stub are
            // re-published on ConnectionEvents unchanged.
            DeviceRegistrationStub.ConnectionEventStub.Subscribe(connectionEvents);
        }

   
        public void PollDevices() => driver.ScanForDevices();


        public void RegisterConfiguration(Configuration.DeviceBuilders.IDeviceConfiguration config) => DeviceConfiguration.Add(config);

        /// <summary>
        /// Finds the first registered device whose DeviceID and CommType match id and whose
        /// hardware comm identifier equals comm; device is null and the result false when none
        /// matches.
        /// </summary>
        public bool HasConnected(IDeviceIdentifier id, CommIdentifier comm, out DRANOVEXDevice device)
        {
            bool pred(DRANOVEXDevice d)
            {
                var result1 = d.DeviceID == id.DeviceID && d.CommType == id.CommType;
                var result2 = d.HardwareID.CommIdentifier.Equals(comm);
                return result1 && result2;
            }

            device = registration.Values.WherePredicate(pred).FirstOrDefault();
             return device is not null;
        }


        /// <summary>
        /// Shared by every registration; a program sets it once at start. By default every device
        /// passes.
        /// </summary>
        public static Filter<IDeviceIdentifier> DeviceFilter { get; set; } = new();
        public void RemoveDevice(DRANOVEXDevice device)
        {
            // Removes by the device's own HardwareID and raises no status event.
            registration.Remove(device.HardwareID, out _);
        }

        /// <summary>
        /// Runs on the thread pool and returns at once, so callers cannot observe its outcome.
        /// </summary>
        void DeviceConnectedHandler(HardwareIdentifier hardwareID, DeviceStatus status) => Task.Run(() =>
        {
            if (!DeviceFilter.IsValid(hardwareID)) return;

            // A registered device whose mutable hardware ID no longer accepts this identifier is
            // dropped and rebuilt below; otherwise any status, connected or not, is just
            // forwarded.
            if (isRegistred(hardwareID, out var device))
            {
                if (device is IMutableHardwareID d &&
                    !d.IsValid(hardwareID))
                {
                     removeDevice(device);
                }
                else
                {
                    NotifyStatus(device, status);
                    return;
                }
            }

            // Only a Connected report creates a device; other statuses for unknown devices are
            // ignored, and a failed build publishes nothing beyond the log entry.
            if (status == DeviceStatus.Connected)
            {
                if (DeviceBuilder.CanBuild(hardwareID))
                {
                    var key = new HardwareIdentifier(hardwareID, hardwareID.CommIdentifier);

                    // Blocks this pool thread until the build finishes.
                    var result = registerDevice(hardwareID).Result;

                    if (result.IsSuccess(out device))
                    {
                        registration.AddOrUpdate(key, device);
                        NotifyStatus(device, status);
                    }
                }

            }
        });


        /// <summary>
        /// Unlike the handler it skips DeviceFilter and status checks, returns an already
        /// registered device as success, and publishes no event.
        /// </summary>
        public Task<Failable<DRANOVEXDevice>> RegisterDevice(HardwareIdentifier hardwareID) => Task.Run(() =>
        {
            if (isRegistred(hardwareID, out var device))
            {
                if (device is IMutableHardwareID d &&
                    !d.IsValid(hardwareID))
                {
                    removeDevice(device);
                }
                else return Failable.Ok(device);

            }

            var result = registerDevice(hardwareID).Result;

            if (result.IsSuccess(out device))
            {
                registration.AddOrUpdate(hardwareID, device);
            }

            return result;
        });

        Task<Failable<DRANOVEXDevice>> registerDevice(HardwareIdentifier hardwareID)
            => Task.Run(async () =>
            {
                // Disposed when the lambda ends, after BuildResult has recorded the outcome.
                using var trace = TraceConfig.Build(hardwareID);

                // Placeholder until the builder answers; an exception converts to a failed
                // Failable.
                Failable<DRANOVEXDevice> result = new NotImplementedException();

                // The lock serializes builds, so concurrent connection reports build one device at
                // a time on this instance.
                lock (DeviceBuilder)
                {
                    Serilog.Log.Information("Registrating connected Device {Device}", hardwareID);

                    result = DeviceBuilder.BuildDevice(IDeviceAccess.Create(hardwareID)).Result;

                    if (result.Success)
                        Serilog.Log.Information("Identified device as {Device} successfully", result.Value);
                    else
                        Log.Error(result.Exception, $"Registration of {hardwareID} Failed");
                }

                TraceConfig.BuildResult(result);

                // A result with a value becomes Ok; otherwise its exception becomes the failure.
                return result.HasValue
                    ? Failable.Ok(result.Value)
                    : result.Exception;
            });

        /// <summary>
        /// Public so the Connect extension can announce a device without building it.
        /// </summary>
        public void NotifyStatus(DRANOVEXDevice device, DeviceStatus status)
        {
            Serilog.Log.Debug("{Device} -> {status}", device, status);
            TraceConfig.Status(device, status);
            connectionEvents.OnNext(new DRANOVEXDeviceConnectionStatus(device, status));
        }

        void onDriverConnectionEvent(DeviceConnectionEvent ev) => DeviceConnectedHandler(ev.HardwareIdentifier(), ev.Status);
        void onMockConnect(HardwareIdentifier hw) => DeviceConnectedHandler(hw, DeviceStatus.Connected);


        void removeDevice(DRANOVEXDevice device)
        {
            registration.TryRemove(device.HardwareID, out _);
        }

        /// <summary>
        /// Tries an exact key match first; failing that, a device with the same ID is moved from
        /// its old key to identifier, so a device seen under a new identifier keeps its object.
        /// </summary>
        bool isRegistred(HardwareIdentifier identifier, out DRANOVEXDevice device)
        {
            if (registration.TryGetValue(identifier, out device))
                return true;

            else if (registration.KeyValues().TryGet(e => e.Value.ID == identifier.ID, out var item))
            {
                registration.TryRemove(item.Key);

                device = item.Value;

                registration.AddOrUpdate(identifier, device);
                return true;
            }

            else
            {
                device = null;
                return false;
            }
        }

        internal static IDisposable _singelton = DoNothing;
    }
}
