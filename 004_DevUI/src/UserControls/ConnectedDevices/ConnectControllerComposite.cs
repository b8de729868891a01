using DevUI.Controllers;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Types;

namespace DevUI.UserControls.ConnectedDevices
{
    /// <summary>
    /// Groups several connect controllers and exposes one SelectedDevice that follows whichever
    /// member is activated. SelectCommType activates every member whose CommType equals the chosen
    /// type and deactivates the rest. A member's device changes are forwarded only while that
    /// member is activated, and the merged value starts as DeviceIdentifier.UNDEFINED.
    /// </summary>
    internal class ConnectControllerComposite : DisposableCompositeObject<IConnectController>, IConnectController, ISelectCommType
    {
        public CommType CommType { get; private set; }

        public ICanChange<NorleRo.Types.IDeviceIdentifier> SelectedDevice => _device;
        public override void Add(IConnectController controller)
        {
            controller.SelectedDevice.Subscribe(device =>
            {
                // The check runs when the device changes, so changes from a deactivated controller
                // are dropped, not held back; activating a controller later does not pull its
                // current device.
                if (controller.IsActivated) _device.Value = device;
            }).DisposeWith(this);
            base.Add(controller);
        }
        private DynamicProperty<NorleRo.Types.IDeviceIdentifier> _device = new DynamicProperty<NorleRo.Types.IDeviceIdentifier>(NorleRo.Types.DeviceIdentifier.UNDEFINED);
        public void SelectCommType(CommType type)
        {
            foreach (var controller in items)
            {
                controller.IsActivated = controller.CommType == type;
            }
        }
        public bool IsActivated { get; set; } = false;
    }
}
