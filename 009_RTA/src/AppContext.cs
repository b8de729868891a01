/*
 * Sets up device discovery, creates the shared services and builds the AppHandle that the views
 * use. The constructor keeps a set order. First the device filter is installed and a scan is
 * started. Next come the keyfile handle, the configuration, the transmitter handle and the
 * terminal comm. Last, the release-transmitter device list is selected, its change signal is wired
 * into TransmitterHandle.NotifyChanged, and the list is wrapped as a channel for the AppHandle.
 * UpdateDeviceList refreshes one transmitter through the handle and raises a change signal only
 * when the refresh succeeds.
 */
using RTA.Handles;
using RTA.HardwareComm;
using RTA.Simulation;
using DallaDex.Communication;
using DallaDex.Configuration.DeviceLists;
using DallaDex.Configuration.Devices;
using DallaDex.Devices;
using IxdaVel;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;

namespace RTA;

public partial class AppContext : IOwner
{
   public DropOffConfiguration    Configuration { get; }
   public IListChannel<ReleaseTransmitter> ReleaseTransmitters { get; }
   public KeyFileHandle           Keyfiles { get; }
   public ReleaseTransmitterHandle TransmitterHandle { get; }
   public ITerminalCommSlim       TerminalComm { get; }
   public AppHandle         AppHandle { get; }
   
   public async Task<Failable> UpdateDeviceList(ReleaseTransmitter transmitter)
   {
      var list = await TransmitterHandle.RefreshDeviceList(transmitter);
      // A failed refresh is returned to the caller unchanged and raises no notification.
      if (list.Success) transmitterChanged.Notify();
      return list;
   }

   /// <summary>
   /// Raised only by UpdateDeviceList after a successful refresh.
   /// </summary>
   private Signal transmitterChanged = new ();
   
   public AppContext()
   {
      // Runs first so that the filter is registered and the scan is started before any service or
      // device list is built.
      setUpDeviceFilters();
      Keyfiles           = new KeyFileHandle(AppSignature.AppName);
      Configuration      = new DropOffConfiguration { AutoStart = false };
      TransmitterHandle  = new ReleaseTransmitterHandle();
      TerminalComm       = createTerminalComm();

      var listUnsafe = DeviceLists.Select<ReleaseTransmitter>();
      // From here on, NotifyChanged holds a non-null delegate, because both branches of
      // getHasChangedObject return one.
      TransmitterHandle.NotifyChanged = getHasChangedObject(listUnsafe);
      ReleaseTransmitters = listUnsafe.AsListChannel();
      AppHandle      = new AppHandle(this, ReleaseTransmitters, Keyfiles);
   }

   private Action getHasChangedObject(IDeviceList<ReleaseTransmitter> list)
   {
      // Returns the list's own Changed.Notify only when the list is a DeviceListBase whose Changed
      // is a Signal; any other list gets a no-op, so change notifications are silently dropped.
      if (list is DeviceListBase<ReleaseTransmitter> proxy && proxy.Changed is Signal changed)
         return changed.Notify;
      
      return () => { };
   }

   /// <summary>
   /// Real terminals talk through the terminal comm; with virtual devices injected, virtual
   /// transmitters are sent to the simulation, which notifies the device list on every change.
   /// </summary>
   private ITerminalCommSlim createTerminalComm()
   {
      var real = new TerminalComm();
      if (!SimulationSettings.InjectVirtualDevices)
         return real;

      // The lambda reads TransmitterHandle.NotifyChanged each time it is called, not when it is
      // created, so it picks up the delegate assigned later in the constructor.
      var simulated = new VirtualReleaseTransmitterComm(() => TransmitterHandle.NotifyChanged());
      return new TerminalCommSwitch(device => device is VirtualReleaseTransmitter ? simulated : real);
   }

   private void setUpDeviceFilters()
   {
      // The whitelist accepts an identifier when either test passes: its DeviceType is the
      // release-transmitter value, or IsRF() returns true.
      Predicate<IDeviceIdentifier> condition = id => id.DeviceType is DRANOVEXDeviceType.Release_Transmitter || id.IsRF() ;
      DeviceRegistration.DeviceFilter = new Filter<IDeviceIdentifier> 
      { FilterSettings = Filter<IDeviceIdentifier>.Type.Whitelist, Accept = condition };
      // The filter is set before the lists are enabled and the scan begins, so it is already in
      // place when the scan reports devices.
      DeviceLists.Enable(DallaDex.FileIO.Services.DeviceRegistration);
      DriverAPI.Handle.ScanForDevices();
   }
}
