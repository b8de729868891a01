/*
 * Connection controller that adds a binding provider of device identifiers.
 */
using System;
using DevUI.Bindings;
using DevUI.Controllers;
using NorleRo.Types;

namespace DevUI.GUI_Elements.ConnectivityPanels
{
    public interface IUSBConnectController : IConnectController, IDisposable
    {
        IBindingProvider<IDeviceIdentifier> DeviceBinding { get; }
    }
}
