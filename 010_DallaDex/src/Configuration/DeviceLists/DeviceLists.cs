/*
 * Static entry point to device lists. Each list built by the untyped Select binds to whatever
 * DeviceListService is current at that call. That is a default service until Enable installs one
 * bound to a registration. Typed selections and Recent go through AllDevices.
 */
using System;
using DallaDex.Devices;
using LanmeDex; 
using NorleRo.Generics;
using NorleRo.Reactive;

namespace DallaDex.Configuration.DeviceLists
{
	public static class DeviceLists
	{
		public static IDeviceList<DRANOVEXDevice> AllDevices { get; private set; } = Select((d) => true);

		internal static DeviceListService? service = null;
		public static DeviceListService Enable(DeviceRegistration registration)
		{
			service = new DeviceListService(registration);
			// AllDevices was first built during type initialization against a default service, so
			// it is rebuilt here. Lists taken before Enable stay on the old service.
			AllDevices = Select((d) => true);
			return service;
		}



		public static IDeviceList<DRANOVEXDevice> Select(Predicate<DRANOVEXDevice> WhiteList)
			 => new DeviceListBase<DRANOVEXDevice>(service ?? new DeviceListService())
			 {
				 WhiteFilter = WhiteList,
			 };
		public static IDeviceList<TDevice> Select<TDevice>(Predicate<TDevice> WhiteList)
			where TDevice : DRANOVEXDevice
			=> AllDevices.Select(WhiteList);

		public static IDeviceList<TDevice> Select<TDevice>()
			where TDevice : DRANOVEXDevice
			=> Select<TDevice>((dev) => true);

		public static ICanChange<IOptional<TDevice>> Recent<TDevice>()
			where TDevice : DRANOVEXDevice
			=> AllDevices.Recent<TDevice>();
		#region Common Device Lists 

		public static class Common
		{
			/// <summary>
			/// Each property builds a new list on every read.
			/// </summary>
			public static IDeviceList<ControlDevice> Control => DeviceLists.Select<ControlDevice>();

			public static IDeviceList<DRANOVEXDevice> TerminalCollar => DeviceLists.Select(
				 (dev) => dev.CommType == NorleRo.Types.CommType.Terminal);

			public static IDeviceList<RFRemoteStick> RemoteSticks => DeviceLists.Select<RFRemoteStick>();
		}

		#endregion

	}
}
