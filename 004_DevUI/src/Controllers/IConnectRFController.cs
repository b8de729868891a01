/*
 * Extends the connection controller with an emitter of an optional RFRemoteStick, binding
 * providers for the device type and the device identifier, and a Connect call that takes a device
 * identifier.
 */
using DevUI.Bindings;
using LanmeDex;
using NorleRo.Generics;
using NorleRo.Processing;
using NorleRo.Types;

namespace DevUI.Controllers
{
    public interface IConnectRFController : IConnectController
    {
        IEmitter<IOptional<RFRemoteStick>> RemoteStickEmitter { get; }
        IBindingProvider<DRANOVEXDeviceType> DeviceTypeBinding { get; }
        IBindingProvider<IDeviceIdentifier> DeviceScopeBinding { get; }

        void Connect(IDeviceIdentifier scope);
    }
}
