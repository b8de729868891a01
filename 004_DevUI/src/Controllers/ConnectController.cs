/*
 * Base for the connection controllers, holding the most recently notified device and an active
 * flag. Notify stores the device and, only while active, fires a signal throttled to 50 ms.
 * SelectedDevice reads the stored field whenever that signal fires. When the active flag changes,
 * the constructor's subscription calls Notify again with the stored device, so turning the
 * controller back on republishes the last selection.
 */
using DevUI.Bindings;
using System;
using System.Reactive.Linq;
using DallaDex.Configuration.DeviceLists;
using DallaDex.FileIO;
using LanmeDex;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Generics;
using NorleRo.Types;
using DevUI.GUI_Elements.ConnectivityPanels;
using DallaDex.Communication;

namespace DevUI.Controllers
{
    public abstract class ConnectController : DisposableObject, IConnectController
    {
        public abstract CommType CommType { get; }


        protected DynamicProperty<bool> _isActive = new DynamicProperty<bool>(true);
        public bool IsActivated
        {
            // Returns the property's current value through its conversion to bool.
            get => _isActive;
            set => _isActive.Value = value;
        }

        IDeviceIdentifier selectedDevice = DeviceIdentifier.UNDEFINED;
        /// <summary>
        /// Each access builds a new read-only wrapper, but all wrappers share the same signal and
        /// read the same field.
        /// </summary>
        public ICanChange<IDeviceIdentifier> SelectedDevice => new ReadOnlyChangingObject<IDeviceIdentifier>(signal, () => this.selectedDevice);

        ThrottledSignal signal = new ThrottledSignal(TimeSpan.FromMilliseconds(50));

        public ConnectController()
        {

            _isActive.Subscribe((val) => this.Notify(selectedDevice), true);

        }
        protected void Notify(IDeviceIdentifier device)
        {
            this.selectedDevice = device;
            // While inactive the device is still stored, just not announced; the activation
            // subscription announces it later.
            if(this.IsActivated)
                this.signal.Notify();
        }
    }

}
