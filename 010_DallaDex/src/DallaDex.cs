/*
 * Sets up a process-wide content library runtime on top of a hardware input service. Enable builds
 * a ContentLibrary, stores it in the static Runtime and wires its registration to it. The builder
 * overload then subscribes to hardware changes so the shared static DeviceList is refreshed,
 * starts a first refresh, and starts Serilog logging. Instance methods forward to the
 * identification, registration and connect services.
 */
using System.Threading.Tasks;
using DallaDex.Classes;
using DallaDex.Devices;
using DallaDex.Configuration.DeviceBuilders;
using IxdaVel;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.SourceGenerators;
using NorleRo.Tracing;
using NorleRo.Types;
using Serilog;
using static NorleRo.EnumHelpers.Enums;
using DallaDex.Configuration.DeviceLists;
using NorleRo.Logging.Tracing;
using NorleRo.Threading;

namespace DallaDex
{
    public class ContentLibraryRuntime
    {
        /// <summary>
        /// Each Enable call sets this and replaces any earlier runtime. InitDefaultBehaviour reads
        /// it, so Enable must run first.
        /// </summary>
        public static ContentLibrary Runtime { get; internal set; }
    }

    public class ContentLibraryDefaults
    {
        /// <summary>
        /// This goes through the hardware overload, so unlike Enable(builder) it does not start the
        /// DeviceList updates or Serilog.
        /// </summary>
        public static IContentLibrary Enable() =>
            ContentLibrary.Enable(new DriverDefaultConfiguration());
    }

    public class ContentLibrarySettings
    {
        public SolutionBuilder                  SolutionBuilders    { get; set; } = new SolutionBuilder();
        /// <summary>
        /// By default, every hardware device is allowed.
        /// </summary>
        public Predicate<HardwareIdentifier>    AllowedHardwareDevice { get; set; } = (_) => true;
    }
    
    public class ContentLibrary : ContentLibraryRuntime, IContentLibrary
    {
        private HardwareFinder hardwareFinder = new HardwareFinder();

        public IDeviceIdentification    Identification    {get;private set;}
        public IDeviceRegistration      Registration      {get;private set;}
        public IDriverLibrary           Driver            {get;private set;}
        public IHardwareServices.In     DriverInput       {get;private set;}

        /// <summary>
        /// These are static, so the device list and the connector are shared by every
        /// ContentLibrary instance.
        /// </summary>
        internal static DeviceList<DRANOVEXDevice>    DeviceList    {get;} = new DeviceList<DRANOVEXDevice>();
        static DeviceConnect connect                           = new DeviceConnect();

        public Task<Failable<HardwareIdentifier>> FindHardware(IDeviceIdentifier identifier)
            => hardwareFinder.FindHardware(identifier);

        public Task<IReadOnlyList<ControlDevice>> GetControlDevices() => Registration.GetControlDevices();

        public Task<Failable<DRANOVEXDevice>> IdentifyConnectedHardware(HardwareIdentifier hardware, IEventSource cancelation = null)
        => Identification.IdentifyConnectedDevice(hardware, cancelation);


        /// <summary>
        /// This uses the static DeviceConnect, not this instance's services.
        /// </summary>
        public Task<Failable<DRANOVEXDevice>> Connect(IDeviceIdentifier identifier, IEventSource cancelation = null)
        => connect.Connect(identifier, cancelation);


        public static IContentLibrary Enable(Action<ContentLibrarySettings> builder = null)
        {
            var runtime = Enable(new DriverDefaultConfiguration(), builder);
            // This must come after the line above, which sets Runtime. The subscription handle it
            // returns is not kept here.
            InitDefaultBehaviour();
            LoggerConfig.StartSerilog();

            return runtime;
        }

        public static IDisposable InitDefaultBehaviour()
        {
            var on = Runtime.DriverInput.HardwareChanged.Subscribe(async () =>
            {
                var devices = await Runtime.Registration.GetConnectedDevices();
                DeviceList.UpdateSource(devices);
            });

            // Make first read 
            _ = Task.Run(async () =>
            {
                var devices = await Runtime.Registration.GetConnectedDevices();
                DeviceList.UpdateSource(devices);
            });

            return on;
        }

        public static IContentLibrary Enable(IHardwareServices.In hardware, Action<ContentLibrarySettings> builder = null)
        {
            var settings = new ContentLibrarySettings();
            // The caller's builder edits the defaults before they are copied into
            // DeviceIdentification.
            builder?.Invoke(settings);

            Runtime = new ContentLibrary()
            {
                DriverInput    = hardware,
                Driver         = DriverLibrary.Enable(hardware),
                Identification = new DeviceIdentification()
                                     { SolutionBuilders    = settings.SolutionBuilders,
                                       AllowedDevices   = settings.AllowedHardwareDevice },
            };
            // Registration is created after the object initializer because it needs the finished
            // Runtime instance and its Driver.
            Runtime.Registration = new Classes.DeviceRegistration(Runtime, Runtime.Driver);


            return Runtime;
        }
    }
}
