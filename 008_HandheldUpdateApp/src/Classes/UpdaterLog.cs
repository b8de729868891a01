/*
 * Records, for each terminal, its software identifier and stored collar IDs before and after a
 * firmware update. UpdateLogModule subscribes to the device list and passes each device through
 * updateCache while holding a one-slot semaphore. A terminal's first valid sighting creates its
 * log with the Before version, and the Before collars are read once it is out of the bootloader.
 * After FlagUpdated marks a terminal, later list updates fill its After state, and the flag is
 * cleared once both After version and collars are present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using HandheldUpdateApp.Domain;
using FrontEnd.Razor.Base;
using Microsoft.AspNetCore.Components;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Linq;
using NorleRo.Tracing;
using NorleRo.Threading;
using DallaDex;
using DallaDex.Configuration.DeviceBuilders;
using NorleRo.Classes;
using NorleRo.Types;
using NorleRo.FileSystem;
using Fronend.Modules;
using HandheldUpdateApp.UI;
using NorleRo;
using NorleRo.Extensions;
using LanmeDex;
using DallaDex.Processing;
using Trace = DallaDex.Trace;


namespace HandheldUpdateApp.Classes
{
	internal class UpdateLog : IHasID
	{
		public int ID { get; init; }
		public VersionNumber UpdatedFirmwareVersion;

		public deviceState Before;
		public deviceState After;

		public class deviceState
		{
			public SoftwareIdentifier Version;
			/// <summary>
			/// Null means not yet read; the module retries on each list update until a read
			/// succeeds.
			/// </summary>
			public Selection StoredCollars;
		}
	}

    #region UpdateLog module
    internal class UpdateLogModule : AppModule<TerminalUpdater>
	{
		private static SoftwareIdentifierBuilder identifier = new SoftwareIdentifierBuilder();

		[Inject]
		private Domain.AppHandles.Devices devices { get; set; }

		public UpdateLogModule()
		{ }

		private Dictionary<int, UpdateLog> cache = new();
		/// <summary>
		/// Terminals marked by FlagUpdated that still lack a complete After state.
		/// </summary>
		private readonly Selection updatedFlags = new Selection();

		public override void OnServiceInvoked(IServiceProvider services)
		{
			base.OnServiceInvoked(services);

			// Shared by every list notification; its single slot is held for the whole loop over
			// the list.
			var writer = new SemaphoreSlim(1);

			devices.DeviceList.Subscribe(async list =>
			{
				using (writer.Access())
				{
					foreach (var device in list)
					{
						await updateCache(device);
					}
				}
			});

		}

		private async Task updateCache(DRANOVEXDevice device)
		{
			if (device is not TerminalDevice terminal)
				return;

			// An invalid identifier creates no log, so Before always holds a valid version.
			if (!terminal.SoftwareIdentifier.IsValid)
				return;

			if (!cache.TryGetValue(terminal.ID, out var log))
			{
				log = cache.ReturnOrSet(terminal.ID, () => new UpdateLog()
				{
					ID = device.ID,
					Before = new UpdateLog.deviceState()
					{
						Version = terminal.SoftwareIdentifier
					}
				});
			}

			// While a terminal is flagged, its Before collars are no longer read.
			if (updatedFlags.Includes(terminal))
			{
				if (await updateAfterState(terminal, log))
					updatedFlags.Remove(terminal);
			}
			else if (log.Before.StoredCollars is null && !terminal.IsInBootloader)
			{
				// A failed read leaves StoredCollars null, so the next list update tries again.
				var storedResult = await getStoredCollars(device);
				if (storedResult.Success)
				{
					log.Before.StoredCollars = storedResult;
				}
			}
		}

		private async Task<bool> updateAfterState(TerminalDevice device, UpdateLog log)
		{
			// Returning false keeps the terminal flagged until it has left the bootloader.
			if (device.PCBType == TypePCB.HHTV6_Serial && device.IsInBootloader)
			{
				return false;
			}

			if (log.After is null)
			{
				// The version is read fresh from the device, because the terminal's cached
				// identifier may predate the update.
				var config = await identifier.BuildConfig(Trace.StartEvent(device, nameof(updateAfterState)));

				if (config.Failed)
					return false;

				log.After = new UpdateLog.deviceState()
				{
					Version = config.Value,
				};
			}
			if (log.After.StoredCollars is null && !device.IsInBootloader)
			{
				var storedResult = await getStoredCollars(device);
				if (storedResult.Success)
				{
					log.After.StoredCollars = storedResult;
				}
			}

			// True only when both parts are present; if the version read succeeds but the collar
			// read fails, it returns false and the flag stays.
			return log.After is not null && log.After.StoredCollars is not null;
		}

		private async Task<Failable<Selection>> getStoredCollars(DRANOVEXDevice device)
		{
			// Collar IDs come from the first item of each pair extracted from the device list.
			var deviceList = await device.Call(api => api.GetDeviceList(device));
			if (deviceList.Failed)
				return deviceList.Exception;

			var collarIds = CollarList.ExtractCollarIDs(deviceList).Select(s => s.Item1);
			return collarIds.AsSelection();
		}

		public void FlagUpdated(TerminalDevice terminal)
		{
			updatedFlags.Add(terminal);
		}


		public UpdateLog GetLog(TerminalDevice terminal)
		{
			// A terminal with no cached log gets an empty UpdateLog whose Before and After are
			// null.
			return cache.Return(terminal.ID, () => new UpdateLog());
		}
    }
    #endregion
}
