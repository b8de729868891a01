/*
 * Resolves a device identifier to a DRANOVEXDevice, either directly or through a proxy identifier
 * from a control device. It also asks the service-wide device registration whether a device is
 * already connected through a given control device. GetDevice reports failures as
 * ArgumentException values wrapped in Failable and does not throw them. The extension class holds
 * one shared finder, so any identifier can call HasConnected.
 */
using DallaDex.Communication;
using DallaDex.Devices;
using DallaDex.FileIO;
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.Devices;
using NorleRo;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;

namespace DallaDex.Configuration
{
    public static class CommDeviceFinderExtensions
    {
       static CommDeviceFinder finder = new CommDeviceFinder();
        public static bool HasConnected(this IDeviceIdentifier self, ControlDevice control, out DRANOVEXDevice device)
            => finder.HasAlreadyConnected(self, control, out device);
    }

    public partial class CommDeviceFinder
    {
    
        Exception _fail(string msg) => new ArgumentException(msg);


        /// <summary>
        /// The checks run in order. An identifier that already is a DRANOVEXDevice is returned
        /// unchanged. A non-specific identifier fails. Only WifiDevice or UsbDevice comm types go
        /// on to the proxy step. For example, a specific UsbDevice identifier with an empty control
        /// list fails with "No UsbDevice Control Device for ... found."
        /// </summary>
        public Failable<DRANOVEXDevice> GetDevice(IDeviceIdentifier scope)
        {
            if (scope is DRANOVEXDevice found) return found;
            if (!scope.IsSpecificDevice()) return _fail("Could not find Device");
            if (!needsControlDevice(scope)) {
                return _fail($"{scope} unknown Device.");
            }
            if (!tryGetControlDevice(scope, out var control))
            {
                return _fail($"No {scope.CommType} Control Device for {scope} found.");
            }
            return new DRANOVEXDevice(control.GetProxyIdentifier(scope));
        }


        bool needsControlDevice(IDeviceIdentifier scope)
            => scope.CommType == CommType.WifiDevice || scope.CommType == CommType.UsbDevice;

        DeviceRegistration registration => Services.DeviceRegistration;

        /// <summary>
        /// The first connected control device is used, as the proxy connect uses the first stick
        /// it finds.
        /// </summary>
        bool tryGetControlDevice(IDeviceIdentifier scope, out ControlDevice control)
        {
            // The scope is not consulted. The first control device in the common list is taken, or
            // null when the list is empty, which makes this return false.
            control = DeviceLists.DeviceLists.Common.Control.FirstOrDefault();
            return control is not null;
        }

        public bool HasAlreadyConnected(IDeviceIdentifier scope, ControlDevice control, out DRANOVEXDevice device)
        {
            // The lookup goes by the control device's hardware comm identifier, so control must
            // not be null.
            return registration.HasConnected(scope, control.HardwareID.CommIdentifier, out device);
        }
    }
}
