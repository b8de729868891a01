using System;
using System.Reactive.Linq;
using DallaDex.Communication;
using DallaDex.Configuration.DeviceLists;
using LanmeDex;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Types;
using DevUI.GUI_Elements.ConnectivityPanels;
using DevUI.Bindings;

namespace DevUI.Controllers
{
    /// <summary>
    /// Controller for USB connections, reporting CommType.USB and exposing a device binding that
    /// starts at DeviceIdentifier.UNDEFINED. The constructor defines a mapping that builds an entry
    /// from a device's ID, its ToString text and the device itself.
    /// </summary>
    public class USBConnectController : ConnectController, IUSBConnectController
    {
        BindingProviderSource<IDeviceIdentifier> bindingSource = new (DeviceIdentifier.UNDEFINED);

        public override CommType CommType => CommType.USB;
        public IBindingProvider<IDeviceIdentifier> DeviceBinding => bindingSource;

        public USBConnectController()
        {
            Func <DRANOVEXDevice, IEntry<IDeviceIdentifier>> createEntry = (DRANOVEXDevice dev) => new Entry<IDeviceIdentifier>(dev.ID, dev.ToString(), dev);
        }
    }
}
