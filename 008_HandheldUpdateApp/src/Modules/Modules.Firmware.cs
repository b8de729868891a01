using Microsoft.AspNetCore.Components;

using DallaDex.Processing;

using LanmeDex.FirmwareFiles;

using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Reactive;

using HandheldUpdateApp.Classes;
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;
using Updater = HandheldUpdateApp.Domain.AppHandles.Updater;
using UpdateLog = HandheldUpdateApp.Domain.AppHandles.UpdateLog;
using HandheldUpdateApp.UI;
using HandheldUpdateApp.UI.Components;

namespace HandheldUpdateApp.Modules;

///<summary>
/// Take the selected device. Look at configuration then looks for matching firmware file.
/// then performs an update.
///</summary>
internal class FirmwareUpdateModule : TerminalUpdaterModule, Updater
{
	/// <summary>
	/// One static writer shared by every instance of this module.
	/// </summary>
	static FirmwareWriteTask task = new FirmwareWriteTask();
	[Inject] PackageProvider? packages {get;set;}
	[Inject] BinFiles? binfiles {get; set;}
	[Inject] Devices? devices {get;set;}
	[Inject] AppState? appstate { get; set; }
	[Inject] UpdateLog? log { get; set; }

	public Task<Failable> Update(TerminalDevice device, LanmeDex.FirmwareFiles.Firmware firmwareFile) {
		if( DebuggerHandler.IsSimulated && DebuggerHandler.UpdateSimulation.HasValue ) {
			// A configured simulation replaces the real write, so no firmware file is used.
			return runUpdate( device, _ => DebuggerHandler.UpdateSimulation.Value( device ));
		}
		return runUpdate( device, dev => task.WriteFirmware(device, firmwareFile) );
	}

	// Launches an update of the selected device.
	// The firmware file is either downloaded or taken from the local files,
	// depending on the firmware settings.
	
	public async Task<Failable> Update(TerminalDevice device) {
		if( DebuggerHandler.IsSimulated && DebuggerHandler.UpdateSimulation.HasValue ) {
			return await runUpdate( device, _ => DebuggerHandler.UpdateSimulation.Value( device ));
		}

		// With auto-download off, the firmware comes from the local bin files and a lookup failure
		// returns before anything is logged.
		if( !appstate!.Query.Firmware.AutoDownload ) {
			var local = binfiles!.GetFirmware( device );
			if( local.Failed ) {
				return (Failable)local.Exception;
			}
			log!.Started( device, (LanmeDex.FirmwareFiles.Firmware)local );
			// Goes through the overload above, so simulation settings still apply here.
			var status = await Update( device, local.Value );
			log.Finished( device, status );
			return status;
		}

		// Checked only on the download path; the other injected services are assumed set.
		if( packages is null ) {
			return (Failable)new Exception("Cannot fetch firmware files");
		}
		var firmware = await packages.FetchFirmware( device );
		if( firmware.Failed ) {
			return (Failable)firmware.Exception;
		}
		log!.Started( device, (LanmeDex.FirmwareFiles.Firmware)firmware );
		var result = await runUpdate( device, dev => task.WriteFirmware( dev, firmware ) );
		log.Finished( device, result );
		return result;
	}
	/// <summary>
	/// Wires progress, error and completion callbacks to the device stream, then awaits its final
	/// result.
	/// </summary>
	internal async Task<Failable> runUpdate(TerminalDevice device, Func<TerminalDevice,IDeviceStream> createUpdater ) 
		{				
			var updater = createUpdater( device );
			// The running update is the activity, so its progress and errors are shown.
			State.Activity = new() { Kind = DeviceActivity.kind.Update };
			State.NotifyChanged();

			void onProgress( Progress progress ) {
				State.Activity.Error = default;
				State.Activity.Current = progress.Current;
				State.Activity.Total = progress.End;

				State.NotifyChanged();
			}

			// If something goes wrong, show the exception
			void onError( IOptional<Exception> error ) 
			{
				if ( State.Activity is null ) return;

				device.State.HasUpdated = false;
				State.Activity.Error = AppExceptions.Friendly(error.Value);
				// Disposing on error ends the stream, so the final await returns the failure.
				updater.Dispose();
				onDone();
			}

			void onEnd() {
				device.State.HasUpdated = true;
			}
			void onDone() {
				State.Activity!.Done = true;
				State.NotifyChanged();
			}
			// Start downloading progress
			await updater.StartWith (option: onProgress );

			// Now listening for "OnError..."
			var stop = updater.OnError( onError );

			// If no error, but finished stop notifying of errors
			updater.OnNoError( scope: () => 
			{
					// Stops error handling so a late error cannot clear HasUpdated after success.
					stop?.Dispose();
					onEnd();
					onDone();
			});
			
			return await updater;
	}
}
