/*
 * Splits hardware services into an inbound side and an outbound side. The inbound side connects to
 * a device, lists connected comm identifiers and signals hardware changes. The outbound side lists
 * connected hardware. The driver library exposes the outbound side together with its device
 * endpoint and command functions.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Threading;
using IxdaVel.API;
using IxdaVel.Communication;
using IxdaVel.Driver;
using NorleRo.Types;

namespace IxdaVel
{
    public interface IDriverLibrary : IHardwareServices.Out
    {
        API.DriverEndpoint DeviceEndpoint { get; }
        HardwareFunctions Commands { get; }
    }

    public interface IHardwareServices
    {
        public interface In
        {
            Task<Failable<ICommHandle>> Connect(HardwareIdentifier deviceIdentifier, ICancelRequest cancel);
            Task<List<CommIdentifier>> GetConnectedCommIdentifiers();
            ISignal HardwareChanged { get; }
        }

        public interface Out
        {
            Task<List<HardwareIdentifier>> GetConnectedHardware();
        }
    }
}
