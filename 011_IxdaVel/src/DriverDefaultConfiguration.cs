/*
 * Supplies the default hardware-services input by forwarding each member to one of two private
 * helpers created with the instance.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using IxdaVel.Driver;
using IxdaVel.Driver.Classes;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel {
    public class DriverDefaultConfiguration : IHardwareServices.In
    {
        private HardwareProvider hardwarePovider { get; init; } = new HardwareProvider();
        private DispatcherConnect Dispatchers { get; init; } = new DispatcherConnect();

        public ISignal HardwareChanged => hardwarePovider.CommDevicesChanged;

        /// <summary>
        /// Connection requests go to the dispatcher, while comm enumeration and change
        /// notifications come from the hardware provider.
        /// </summary>
        public Task<Failable<ICommHandle>> Connect(HardwareIdentifier deviceIdentifier, ICancelRequest cancel) => Dispatchers.Connect(deviceIdentifier, cancel);
        public Task<List<CommIdentifier>> GetConnectedCommIdentifiers() => hardwarePovider.GetConnectedCommIdentifiers();


    }
}
