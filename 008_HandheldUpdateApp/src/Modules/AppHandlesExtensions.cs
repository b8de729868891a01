/*
 * Extension methods on Devices that wait for a device to switch between bootloader and firmware
 * mode. Under simulation they poll the passed device's IsInBootloader flag every 100 ms. Otherwise
 * they return at once if the device is already in the wanted mode. If not, they subscribe to the
 * device list and resolve a Completable with the matching entry once that entry reports the wanted
 * mode. The using declaration disposes the subscription only after the awaited value arrives.
 */
using System;
using System.Threading.Tasks;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using System.Runtime.CompilerServices;
using NorleRo.Classes;
using NorleRo.Extensions;

using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;
namespace HandheldUpdateApp.Modules {
	public static class AppHandlesExtensions {
		public static async Task<TerminalDevice> WaitForFirmware( this Devices devices, TerminalDevice device )
		{

			if( DebuggerHandler.IsSimulated ) {
				while( device.IsInBootloader )
				{
					await Task.Delay(100);
				}
				return device;
			}
			if( !device.IsInBootloader ) {
				return device;
			}

			var completable = new Completable<TerminalDevice>(out var resolve);
			
			using var _ = devices.DeviceList.Subscribe(list => 
			{ 
				if( list.TryGetID(device, out var next) && next.IsInBootloader == false ){
					device.IsInBootloader = true;
					resolve(next);
				}
			}, nameof(WaitForFirmware) );

			// Outside simulation, the returned device is the entry found in the list, not the
			// object passed in, so callers should go on with the returned instance.
			return (TerminalDevice)await completable.AwaitValue();
		}
		public static async Task<TerminalDevice> WaitForBootloader(this Devices devices, TerminalDevice device ) 
		{
			if( DebuggerHandler.IsSimulated ) {
				while( !device.IsInBootloader )
				{
					await Task.Delay(100);
				}
				return device;
			}

			if( device.IsInBootloader ) {
				return device;
			}
			var completable = new Completable<TerminalDevice>(out var resolve);
			
			using var _ = devices.DeviceList.Subscribe(list => 
			{ 
				if ( list.TryGetID(device, out var next) && next.IsInBootloader == true ) {
					device.IsInBootloader = true;
					resolve(next);
				}
			}, nameof(WaitForBootloader) );
			 

			return (TerminalDevice)await completable.AwaitValue();
		}
	}
}
