/*
 * Narrows a device list to a derived device type. Select wraps the source in a DeviceListBase
 * filtered by a predicate, and Recent wraps it in a device listener.
 */
using System;  
using LanmeDex; 
using NorleRo.Generics; 
using NorleRo.Reactive;

namespace DallaDex.Configuration.DeviceLists
{
	public static class DeviceListExtensions
	{
		/// <summary>
		/// Keeps every device of type TDevice, because the predicate always returns true.
		/// </summary>
		public static IDeviceList<TDevice> Select<TDevice>(this IDeviceList<DRANOVEXDevice> self)
			where TDevice : DRANOVEXDevice
			=> self.Select<TDevice>((dev) => true);


		public static IDeviceList<TDevice> Select<TDevice>(this IDeviceList<DRANOVEXDevice> self, Predicate<TDevice> WhiteList)
			where TDevice : DRANOVEXDevice
			=> new DeviceListBase<TDevice>( self)
			{
				WhiteFilter = WhiteList,
			};

		public static ICanChange<IOptional<TDevice>> Recent<TDevice>(this IDeviceList<DRANOVEXDevice> self)
			 where TDevice : DRANOVEXDevice
		{
			DeviceListener<TDevice> listener = new(self);
			return listener;
		}
	}
}
