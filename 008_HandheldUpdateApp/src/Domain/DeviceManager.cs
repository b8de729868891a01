using static HandheldUpdateApp.Domain.AppHandles;
using Fronend.Modules;
using HandheldUpdateApp.Classes;
using HandheldUpdateApp.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DallaDex;
using DallaDex.Communication;
using DallaDex.Configuration.DeviceLists;
using IxdaVel.Communication;
using LanmeDex;
using TerminalDevice = HandheldUpdateApp.Classes.TerminalDevice;
using LanmeDex.Parameters;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using NorleRo.Types;

namespace HandheldUpdateApp.Domain
{
    class DeviceManager : AppModule<TerminalUpdater>, Devices
    {
        // This is the only point of truth for available devices.
        // Other seek to mirror this list, but it still remains the
        // central definition of our application and should be the
        // only thing that can change this group.
        public IObservableList<TerminalDevice> DeviceList { get; } = DallaDex.Configuration.DeviceLists.DeviceList.Select<TerminalDevice>();

        // This is the only point of truth for which available device is active.
        // In line with DeviceList this should be the only to ever definine
        // the selected device.
        // This is a temporary stop gap feature to transition between the slightly
        // confusing role of selecting the active device through the configuration
        // to leave the responsibility of that data source to the DeviceList itself.
        // The hope is that the new mechanism is far easier to grok.
        Voidable<TerminalDevice> selected = new Voidable<TerminalDevice>();
        public IVoidable<TerminalDevice> Selected { get { return selected; } }

        // list of device serial numbers a system has updated
        // we use a dictionary in the event we need to do something in the future with the bag
        Dictionary<IHasID, bool> updated = new Dictionary<IHasID, bool>();

        // Flags a device as being updated. This is only called from updater.
        // this is important we use this because we end up foreach over this
        // and must be careful to avoid modifed types being seen
        public void FlagUpdated(TerminalDevice device)
        {
            // AddOrUpdate keeps a single entry per device, even when a device is flagged more than
            // once.
            updated.AddOrUpdate(device, true);
        }

        // Time to keep device spinner up in a disconnect occurs
        private readonly TimeSpan KEEP_ALIVE = TimeSpan.FromSeconds(20);

        // Semaphore to indicate the device state is in transition
        readonly SyncFlag semaphore = new SyncFlag("semaphore");

        // Task to check after device timeout elapses
        readonly UniqueOptional<Task> disconnectAfter = new UniqueOptional<Task>();

        public override void OnModuleInitialized(TerminalUpdater component)
        {
            TerminalUpdater.Binding state = component.State;
            void setWorkingDevice(IReadOnlyList<TerminalDevice> currentDevices)
            {
                // if we are changing then we block the syncing device from component
                using (semaphore.Lock())
                {
                    // copy the state into the updatable bag of devices
                    // this useful for when we lose devices and need to
                    // render them in disconnected for the user to see
                    state.AvailableDevices = [.. currentDevices];

                    // -- Update State

                    // reset our offline status
                    currentDevices.ForEach(d => d.IsOffline = false);

                    // if the current device being displayed is not existing and there are devices still shown then flag the first one
                    if (state.Selected == null)
                    {
                        // With nothing selected and an empty list, the early return also skips
                        // NotifyChanged.
                        if (currentDevices.Any()) { state.Selected = currentDevices[0]; }
                        else { return; } // no reason to run the remander since none shown and none avail
                    }

                    // The serial bootloader check comes first, because the selected device then
                    // has to be swapped for the entry carrying the real comm identifier, not
                    // matched by ID.
                    if (SerialBootloaderHandler.IsSerialBootloaderDevice(state.Selected, currentDevices, out var sbdevice))
                    {
                        // Need to get the real comm identifier for serial bootloader.
                        state.Selected = sbdevice;
                        // The serial PCB type counts as bootloader regardless of what the comm
                        // identifier reports.
                        state.Selected.IsInBootloader = sbdevice.PCBType == TypePCB.HHTV6_Serial || BootloaderIdentification.IsInBootloader(sbdevice.CommIdentifier);
                        state.Selected.IsOffline = false;
                    }
                    else if (currentDevices.ContainsID(state.Selected, out var existing))
                    // the current device configured is still here, then is updated to be our shown marked as online
                    {
                        state.Selected = existing;
                        state.Selected.IsOffline = false;
                        state.Selected.IsInBootloader = BootloaderIdentification.IsInBootloader(existing.CommIdentifier);
                    }
                    // device missing (not available in dev manager) but has one to pick so pick it.
                    // spinner is active since user cannot select busy devices
                    else if (state.Activity.Kind.GetValueOrDefault() != DeviceActivity.kind.Idle)
                    {
                        // may have completed error updating which present 100% still need to clear the error
                        // we can check if there are any alternate devices to select in such case we switch to
                        // them and and clear the errored update prompt
                        if (state.Activity.Done && state.AvailableDevices.Any())
                        {
                            state.Activity = new DeviceActivity();
                            // AvailableDevices was copied from currentDevices above, so index 0
                            // exists whenever the Any() check passes.
                            state.Selected = currentDevices[0];
                        }
                        else
                        {
                            // otherwise the shown device is disconnected
                            state.Selected.IsOffline = true;
                        }
                    }
                    else // not busy, means a idle selected has come offline 
                    {
                        // default alive at total disconnect in case we have a managed disconnect event
                        state.Selected.IsOffline = true;

                        // device goes offline but failed to replace would append to list
                        state.AvailableDevices = [.. currentDevices.Concat(state.Selected)];
                     
                        // prefer new directed devices; automatically pick from list (stable order)
                        if (currentDevices.Any())
                        {
                            state.Activity = new DeviceActivity();
                            state.Selected = currentDevices[0];
                            state.Selected.IsOffline = false;
                        }
                        // Otherwise, the one we are looking at has gone offline.  We must
                        // make a decision about when to leave this device.  If we run out
                        // of time we will move to select the next device.
                        else
                        {
                            disconnectAfter.Set(Task.Run(async () =>
                            {
                                var flagged = state.Selected; 
                                // The ID is captured before the delay so a task replaced by a
                                // later disconnect can tell it is no longer current and leave the
                                // selection alone.
                                var capturedID = disconnectAfter.ID;
                                await Task.Delay(KEEP_ALIVE);
                                // After KEEP_ALIVE (20 s) the move happens only if the same device
                                // is still selected, still offline, no list update is in progress,
                                // and this task is still the current one.
                                if (state.Selected != null && state.Selected.ID == flagged.ID && state.Selected.IsOffline && !semaphore.IsFlagged &&
                                    disconnectAfter.ID == capturedID )
                                {
                                    // DeviceList is read again here rather than the captured
                                    // currentDevices, because the list may have changed during the
                                    // delay.
                                    state.AvailableDevices = [.. DeviceList];
                                    if (DeviceList.Any()) { state.Selected = DeviceList.Value[0]; }
                                    else { state.Selected = null; }
                                    state.NotifyChanged();
                                }
                                // Runs whether or not the checks passed, so a stale task also
                                // clears the slot; the ID comparison above keeps a stale task from
                                // acting on a newer device state.
                                disconnectAfter.Clear();
                            }));
                        }

                    }
                    // One notification for all the state changes above, sent while the semaphore
                    // is still held.
                    state.NotifyChanged();
                }
            }
            DeviceList.Subscribe(setWorkingDevice).DisposeWith(this);
            // Mirrors the screen's selection into Selected and only sets it when it differs, so
            // subscribers are not told about unchanged values.
            state.OnChanged(() =>
            {
                if (state.Selected != selected.Value) { selected.Set(state.Selected); }
            }, true).DisposeWith(this);
        }

        static readonly ParameterReadAccess read = new();
        /// <summary>
        /// Completes once the target answers a ping, or once another online device shows up while
        /// the target is offline. It waits with no timeout until one happens.
        /// </summary>
        public async Task<Devices.ErrorRecovery> QueryRecovery(TerminalDevice target)
        {
            // handling serial handhelds would be silly since the only way they communicate is through the serial port
            if (target.PCBType == TypePCB.HHTV6_Serial)
            {
                // Serial handhelds cannot be pinged, so recovery is left to the user to dismiss.
                return Devices.ErrorRecovery.UserDismissal;
            }

            var res = new Completable<Devices.ErrorRecovery>(out var unlock);
            using var sub = DeviceList.Subscribe(async list =>
            {
                // An empty list means nothing can be pinged or switched to yet, so it waits for
                // the next update.
                if (list.Empty()) { return; }

                // there are devices availabled so we cancel the current device type
                // and were back in the real update mode no need to ping the selected
                // since the system already located a new handheld to present
                if (target.IsOffline)
                {
                    // An offline target that is not back yet returns without pinging. It only
                    // completes early when some other device is online.
                    if (list.Count > 0 && list.Any(d => !d.IsOffline)) {
                        // Control falls through to the ping after this unlock, so unlock may be
                        // called a second time with a different result.
                        unlock(Devices.ErrorRecovery.DiffrentDevice);
                    }
                    else { return; }
                }

                // need to get some read action aside it so that we can test
                // if we have some fleeting connection (from a periodic ping)
                //  ping the target device.  if it does not answer then keep waiting
                if ((await pingDevice(target)).Failed) { return; }
                // The bootloader flag is set by the list handler in OnModuleInitialized, so this
                // branch relies on that having run for the current list.
                if (target.IsInBootloader)
                {
                    // we have come alive in the bootloader
                    // signal the caller that the device is back in the bootloader
                    unlock(Devices.ErrorRecovery.BackInBootloader);
                }
                else
                {
                    // we have come alive in the firmware
                    // signal the caller that the device is back in the firmware
                    unlock(Devices.ErrorRecovery.BackInFirmware);
                }
            }, "QueryRecovery");


            // wait until either the pinged device comes back or there exist other devices connected
            return (Devices.ErrorRecovery)(await res.AwaitValue());
        }

        /// <summary>
        /// Any non-failed read of the production number counts as the device being reachable.
        /// </summary>
        static async Task<Failable> pingDevice(TerminalDevice device)
        {

            // ping not possible with file / io service
            // Update via thumb drive for example
            if (device.CommType == CommType.UNDEFINED) { return false; }
            return await read.Value(ParameterTable.SYSTEM._01_Production_Number).Invoke(Trace.StartEvent(device, "pingDevice"));
        }
    }
}
