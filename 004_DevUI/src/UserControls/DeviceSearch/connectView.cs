/*
 * Provides a base view for connecting to a device and three subclasses for picking one: usb, rf
 * and ble. Each subclass writes the current device or identifier into InternalScope. The base
 * Connect runs the search from the handle's DeviceSearch inside a traced mission and, on success,
 * puts the connected device into that scope. While a connect runs, cancelConnect holds the task's
 * Cancel so CancelConnect can stop it; otherwise it does nothing. Bindings and subscriptions are
 * registered with AddDisposables so they end with the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevUI.Dependencies;
using DevUI.Interfaces;
using DevUI.Logging;
using DevUI.WinForms;
using DallaDex.Configuration.DeviceLists;
using DallaDex.Settings;
using DallaDex.Processing;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;
using NorleRo.Linq;
using DevUI.Formating;

namespace DevUI.UserControls.DeviceSearch
{ 
    internal class connectView : BaseView
    {


        /// <summary>
        /// Supplies the search and the USB and Bluetooth device lists that the subclasses bind to.
        /// </summary>
        protected readonly DeviceConnectPanelView.dependency handle;

        public DeviceScope InternalScope { get; } = new();

        /// <summary>
        /// Starts as a no-op so CancelConnect does nothing before any connect; Connect swaps in a
        /// task's Cancel and resets it on completion.
        /// </summary>
        private Action cancelConnect = () => { };

        
        public connectView(DeviceConnectPanelView.dependency handle)
        {
            this.handle = handle;
        }     

        public void CancelConnect()
        {
            cancelConnect();
        }

        protected ICompletable<DRANOVEXDevice> Connect(IDeviceIdentifier identifier)
        {
            // SearchDevice is called inside the lambda handed to the mission. If it returns
            // something other than a DeviceAccessTask, there is nothing to cancel and
            // cancelConnect stays a no-op.
            var mission = new Mission<DRANOVEXDevice>(() =>
            {
                var guard = handle.DeviceSearch.SearchDevice(identifier);
                cancelConnect = guard is DeviceAccessTask task
                    ? task.Cancel
                    : ( ) => {  };
                return guard;
            });
            // On success the device goes into InternalScope. On completion cancelConnect is reset,
            // so a later CancelConnect does not reach a finished task.
            return GuiTracer.Call(this, mission, identifier, "connect").OnSuccess(dev => InternalScope.Set(this, dev ) )
              .OnCompleted(() => cancelConnect = ( ) => { });
        }


        /// <summary>
        /// An undefined identifier gives a fixed message, a DRANOVEXDevice adds its firmware
        /// version, and anything else uses its own text. Subclasses override this for their cases.
        /// </summary>
        public virtual string DeviceName(IDeviceIdentifier id)
        {
            if (id.IsUndefined())
            {
                return "No device detected";
            }
            else if (id is DRANOVEXDevice device)
            {
                return $"{device}, FW: {device.SoftwareIdentifier.FirmwareVersion}";
            }
            else
            {
                return $"{id}";
            }
        }


        public class usb : connectView
        {

            public usb(IComboBox combo, DeviceConnectPanelView.dependency handle) : base(handle)
            {
                // BindCombobox fills the combo from the USB device list and reports each pick
                // through bus. Each pick goes straight into InternalScope with no Connect step.
                var binder = handle.UsbDevices.BindCombobox(combo, out var bus);
                var sub = bus.Subscribe(( dev ) =>
                {
                    InternalScope.Set(this,dev);
                });

                this.AddDisposables(
                  binder,
                  sub
                );

            }

        }


        public class rf : connectView
        {

            /// <summary>
            /// Built from the currently selected type each time it is called, so the identifier
            /// follows the type combo.
            /// </summary>
            private Func<IDeviceIdentifier> createIdentifier;

            /// <summary>
            /// Remembers the last device connected successfully, so switching back to its type
            /// restores it instead of a bare identifier.
            /// </summary>
            private Optional<DRANOVEXDevice> lastDevice = new Optional<DRANOVEXDevice>();

            public rf(IDeviceConnectPanel.rfConnect panel, DeviceConnectPanelView.dependency handle) : base(handle)
            {

                var binder = panel.TypeSelect.Bind(out var selected, ScopeSettings.SelectableScopes);

                var connect = panel.Connect.OnClick(() =>
                {
                    Connect(createIdentifier())
                    .OnSuccess(device =>
                    {
                        lastDevice.Value = device;
                    })
                    .DisableButton(panel.Connect);

                });

               


                // Assigned after the click handler is registered; this works because the handler
                // reads the field only when clicked. The identifier pairs the selected type with
                // CommType.UHF.
                createIdentifier = () => DeviceIdentifier.Create(selected.Value, CommType.UHF);


                // Example: a connect succeeds for type A and the user then selects B, so the scope
                // gets a new B identifier; selecting A again puts the stored A device back.
                var typeChanges = selected.Subscribe(type =>
                {
                    if (lastDevice.HasValue && lastDevice.Value.DeviceType == type)
                    {
                        InternalScope.Set(this, lastDevice.Value);
                    }
                    else
                    {
                        InternalScope.Set(this, createIdentifier());
                    }
                });

                // typeChanges is not in this list and is therefore not disposed along with the view.
                this.AddDisposables(
                    binder,
                    connect
                );


            }

            public override string DeviceName(IDeviceIdentifier id)
            {
                // A DeviceID of 0 counts as not yet connected, and the text shows the identifier
                // that Connect would use.
                if(id.DeviceID == 0)
                {
                    return $"Connect: {createIdentifier()}";
                }
                else
                {
                    return base.DeviceName(id);
                }
            }

        }



        public class ble : connectView
        {

            /// <summary>
            /// Lists the Bluetooth devices the stick sees; Connect connects the picked one, Refresh
            /// asks the stick for a new list, and added or removed devices show briefly in the info
            /// caption.
            /// </summary>
            public ble(IDeviceConnectPanel.bleConnect panel, DeviceConnectPanelView.dependency handle) : base(handle)
            {
                var devices = handle.BluetoothDevices;
                var binder = devices.BindCombobox(panel.Devices, out var selected);

                var connect = panel.Connect.OnClick(() =>
                {
                    // The button is disabled while the connect runs, as for RF.
                    Connect(selected.Value).DisableButton(panel.Connect);
                });

                // The Refresh button stays disabled while the list refresh runs.
                var refresh = panel.Refresh.OnClick(() =>
                {
                    devices.RefreshList().DisableButton(panel.Refresh);
                });

                this.AddDisposables(
                    binder,
                    connect,
                    refresh,
                    trackInfo(devices, text => panel.Info.Caption = text)
                );
            }

            public override string DeviceName(IDeviceIdentifier id)
            {
                // Anything that is not yet a DRANOVEXDevice is only a listed identifier, so it is
                // marked as not connected.
                if (id is not DRANOVEXDevice)
                {
                    return $"{id} [not connected]";
                }
                else
                {
                    return base.DeviceName(id);
                }
            }


            /// <summary>
            /// Each added or removed batch shows its text for two seconds on a background task and
            /// then clears it. The lock makes batches show one after another instead of overwriting
            /// each other, and empty batches show nothing.
            /// </summary>
            private IDisposable trackInfo(IBluetoothDeviceList devices, Action<String> setCaption)
            {
                var myLock = new object();
                var textDuration = TimeSpan.FromSeconds(2);

                var update = (IEnumerable<IDeviceIdentifier> items,string text ) =>
                {
                    var t = Task.Run(() =>
                    {
                        if (!items.Any())
                        {
                            return;
                        }
                        else
                        {
                            lock (myLock)
                            {
                                setCaption(text);                               
                                Task.Delay(textDuration).Wait();

                                setCaption("");
                            }                          
                        }
                    });
                };

                // Example: one added device gives its own text followed by " added", while three
                // give "3 devices added".
                var text = (IEnumerable<IDeviceIdentifier> items) => items.Count() == 1
                    ? $"{items.First()}"
                    : $"{items.Count()} devices";

                var onAdded = (IEnumerable<IDeviceIdentifier> items) => update(items, text(items) + " added");
                var onRemoved = (IEnumerable<IDeviceIdentifier> items) => update(items, text(items) + " removed");

                // Disposing the result ends both subscriptions; a caption already showing still
                // clears after its two seconds.
                return Disposables.Collect(

                    devices.Added.Subscribe(onAdded),
                    devices.Removed.Subscribe(onRemoved)
                );
            }




        }


    }
}
