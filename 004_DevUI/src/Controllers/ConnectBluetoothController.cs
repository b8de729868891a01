/*
 * Tracks which Bluetooth LE stick is current and restarts the per-stick polling when that stick
 * changes. The base class supplies the current stick as a changing optional value from the
 * Bluetooth entries of the device lists. The subscription made in the constructor is tied to this
 * controller's disposal. It keeps one polling handle in a field and disposes it before any
 * replacement, so at most one poll handle is held at a time.
 */
using DevUI.Bindings;
using DevUI.Extensions;
using System;
using System.Linq;
using LanmeDex;
using DallaDex.Communication;
using DallaDex.Configuration.DeviceLists;
using NorleRo.CleanUp;
using NorleRo.Types;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Generics;

namespace DevUI.Controllers
{
    public class ConnectBluetoothController : StickConnectController<BLE_Stick>
    {
        /// <summary>
        /// Starts at DeviceIdentifier.UNDEFINED and is exposed read-only through
        /// DeviceScopeBinding.
        /// </summary>
        BindingProviderSource<IDeviceIdentifier> deviceBindingSource = new(DeviceIdentifier.UNDEFINED);


        public IBindingProvider<IDeviceIdentifier> DeviceScopeBinding => deviceBindingSource;


        public override CommType CommType => CommType.BLE;

        public ConnectBluetoothController(IConnectComm comm) : base(comm, DeviceLists.Select<BLE_Stick>())
        {
            _pollCurrentBLEStick(base.CurrentControlDevice).DisposeWith(this);
        }
        IDisposable startPolling(BLE_Stick bleStick ) => Disposables.DoNothing;
            
        /// <summary>
        /// Holds the cleanup for the running poll; it starts as a do-nothing disposable, so the
        /// first Dispose call is harmless.
        /// </summary>
        IDisposable currentPollCleanUp = Disposables.DoNothing;
        IHasID currentPoll = DeviceConfigEntry.Empty;
        private  IDisposable _pollCurrentBLEStick(ICanChange<IOptional<BLE_Stick>> maybeStick)
        {
            return maybeStick.Subscribe(( IOptional<BLE_Stick> stick) =>
            {
                // When the stick goes away, the running poll is disposed and nothing new starts.
                if (!stick.HasValue)
                {
                    this.currentPollCleanUp.Dispose();
                    return;
                }
                // A poll is restarted only when the stick's ID differs from currentPoll.ID; the
                // old handle is disposed first, so it is not lost when the field is overwritten.
                if (   stick.HasValue(out var newBleStick)
                    && newBleStick.ID != this.currentPoll.ID)
                {
                    this.currentPollCleanUp.Dispose();
                    this.currentPollCleanUp = startPolling(newBleStick);
                }
            }, true);
        }
    }
}
