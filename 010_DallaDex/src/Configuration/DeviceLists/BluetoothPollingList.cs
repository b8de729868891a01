/*
 * Keeps a list of device identifiers reachable through a Bluetooth stick and refreshes it from
 * whichever BLE base control device is currently selected. RefreshList first picks or re-picks the
 * stick from the control device list. It then asks the shared stick access object for the device
 * list in the background and passes a successful result to the base dynamic list through
 * UpdateSource. Every constructed instance is registered in a static list, so ConnectError can
 * refresh each list bound to a stick with a given comm identifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DallaDex.Communication.CommObjects;
using DallaDex.Configuration.DeviceBuilders;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Reactive;
using static NorleRo.Testing.DebugNote;
using NorleRo.Types;

namespace DallaDex.Configuration.DeviceLists;

[MemoryLeak]
public sealed class BluetoothPollingList : DynamicList<IDeviceIdentifier>, IBluetoothDeviceList, IDynamicList<IDeviceIdentifier> {
    /// <summary>
    /// The constructor adds each new instance here, and ConnectError scans this list to find which
    /// lists to refresh.
    /// </summary>
    private static List<BluetoothPollingList> instances = new List<BluetoothPollingList>();

    /// <summary>
    /// Shared by all instances for device-list requests.
    /// </summary>
    private static BluetoothStickAccess comm = new BluetoothStickAccess();

    public Optional<BLE_Stick> currentStick { get; } = new Optional<BLE_Stick>();


    public BluetoothPollingList() {
        instances.Add(this);
    }



    public IOptional<BLE_Stick> CurrentStick => this.currentStick;


    public ICompletable RefreshList() {


        // The stick is chosen again only when none is set or the current one no longer appears
        // among the control devices; if no BLE base device is found, the previous value stays as
        // it is.
        if (!currentStick.HasValue || !DeviceList.Control.Any(d => d.ID == CurrentStick.Value.ID)) {
            if (DeviceList.Control.TryGet(p => (DRANOVEXDeviceType)p.DeviceType == DRANOVEXDeviceType.BLE_Base, out var device) && device is BLE_Stick stick) {
                currentStick.Value = stick;
            }
        }

        Completable result = new();
        // The returned completable finishes after the background refresh and reports true only
        // when the device list was read; without a stick the list is cleared and completes false
        // at once.
        if (currentStick.HasValue) {
            Task.Run(async () => {

                var t = await refresh(currentStick.Value);
                result.SetCompleted(t.Success);
            });
        }
        else {
            base.Clear();
            result.SetCompleted(false);
        }


        return result;
    }

    /// <summary>
    /// On a failed read the list is left untouched and the failure is passed back to RefreshList.
    /// </summary>
    private async Task<Failable> refresh(BLE_Stick stick) {
        var deviceAccess = new DeviceAccess(stick);

        var t = await comm.GetDeviceList(stick).Invoke(deviceAccess);

        if (t.Success) {
            UpdateSource(t.Value);
        }

        return t;
    }

    /// <summary>
    /// Lists without a current stick, or with a stick on another comm identifier, are skipped.
    /// </summary>
    internal static void ConnectError(CommIdentifier bleIdentifier) {
        instances.Where(
                p => p.CurrentStick.HasValue && p.CurrentStick.Value.CommIdentifier.Equals(bleIdentifier)
            ).ForEach(i => i.RefreshList());
    }

}
