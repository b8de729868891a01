/*
 * Periodically asks the driver for the devices seen by a BLE stick and mirrors the answer into an
 * observable list. The base PollingSchedule runs refreshList as its polling action. EditDiff
 * applies only the differences, so subscribers see individual additions and removals rather than a
 * full reset.
 */
using IxdaVel.Communication;
using LanmeDex;
using LanmeDex.Models;
using NorleRo.Classes;
using DallaDex.Configuration.DeviceBuilders;
using DynamicData;
using NorleRo.Types;

namespace DallaDex.Communication
{
    public class BLEDeviceListPoll : PollingSchedule
    {
        public BLE_Stick Stick { get; }
        public IObservableList<IDeviceIdentifier> DeviceList => deviceList;

        private SourceList<IDeviceIdentifier> deviceList = new SourceList<IDeviceIdentifier>();
        private bool isWaiting = false;

        public BLEDeviceListPoll(BLE_Stick stick, DriverEndpoint commands, object dispatcher) : base(dispatcher) {
            Stick = stick;
            pollingAction = () => refreshList(stick, commands);

        }


        private async void refreshList(BLE_Stick stick, DriverEndpoint commands) {
            // A poll that arrives while the previous driver call is still being awaited is skipped
            // rather than queued.
            if (isWaiting) return;

            isWaiting = true;

            var packetCall = await commands.GetDeviceList(stick.HardwareID).Call;

            isWaiting = false;

            // When the call fails, the previous list is kept unchanged.
            if (!packetCall.Success) return;

            var currentList = LanmeDex.Models.CollarList.Create(packetCall.Value!, CommType.BLE);

            deviceList.EditDiff(currentList);
        }
    }
}
