/*
 * Connects through RF remote sticks with a user-chosen device scope. The scope controller offers
 * known devices plus scopes saved on disk. It exposes both bindings. The selected scope is
 * forwarded to the base Notify only when it names a specific device. The last scope's friendly
 * name is kept in user settings and restored into the bindings. A fixed list of two scopes is
 * written to the saved-scopes file when this controller is disposed.
 */
using DallaDex.FileSystem;
using DevUI.Bindings;
using DevUI.Extensions;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using DallaDex.Configuration.DeviceLists;
using DallaDex.FileIO;
using LanmeDex;
using DallaDex.Communication;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Types;
using NorleRo.Generics;
using NorleRo.Interfaces;

namespace DevUI.Controllers
{
    public class ConnectRFController : StickConnectController<RFRemoteStick>
    {
        RFDeviceScopeBindingController scopeController;


        public override CommType CommType => CommType.UHF;

        public bool SaveScopesOnExit { get; set; } = true;
        private Action _StoreStateToDisk = () => { };
        public IDeviceIdentifier Scope { get; set; } = DeviceIdentifier.UNDEFINED;
        /// <summary>
        /// Both bindings read scopeController, which is assigned in the constructor after the base
        /// constructor has run.
        /// </summary>
        public IBindingProvider<DRANOVEXDeviceType> DeviceTypeBinding { get => scopeController.DeviceTypeBinding; }
        public IBindingProvider<IDeviceIdentifier> DeviceScopeBinding { get => scopeController.DeviceScopeBinding; }

        public ConnectRFController(IConnectComm comm) : base(comm, DeviceLists.Common.RemoteSticks)
        {
            // The scopes offered are the known devices and the scopes saved on disk, the same
            // file the stored scopes are written to below.
            scopeController = new RFDeviceScopeBindingController(AppFiles.Devices.SavedDeviceScopes, DeviceLists.AllDevices)
                .DisposeWith(this);

            // Generic scopes are not forwarded, so SelectedDevice keeps its previous value until a
            // specific device is chosen.
            var forwardSpecific = scopeController.SelectedScope.Subscribe((device) =>
            {
                if (device.IsSpecificDevice())
                    Notify(device);
            
            }, true);

            // Saves under the key "lastScope" with the friendly name as the stored value; on
            // recovery that value goes to SetBindingsTo.
            var scopeStore = AppFilesOld.UserSettings.For(this).Save(
                 "lastScope",
                 () => scopeController.SelectedScope.Value.FriendlyName(),
                  (recover) => scopeController.SetBindingsTo(recover)
                 );

            // Both entries share ID 117 and CommType.UHF and differ only in device type.
            var storedScopes = new List<IDeviceIdentifier>() { new DeviceIdentifier(117, DRANOVEXDeviceType.SIK_V_2, CommType.UHF), new DeviceIdentifier(117, DRANOVEXDeviceType.GENERIC__USB_SERIAL_PORT, CommType.UHF) };
            // The write runs when this controller is disposed, not when the list is built.
            Disposables.Do(
                () => AppFiles.Devices.SavedDeviceScopes.Save(storedScopes)
                ).DisposeWith(this);

        }

        /// <summary>
        /// Returns false and sets the device to null for every input.
        /// </summary>
        bool isFromCurrentSession(IDeviceIdentifier scope, out DRANOVEXDevice device)
        {
            device = null;
            return false;
        }
    }
}
