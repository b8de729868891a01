/*
 * Enable stores the given hardware-services input in the inherited static Controller, creates a
 * new Endpoint as the static Runtime and returns it. The endpoint's hardware lookup reads comm
 * identifiers through that Controller, so Enable must run first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using IxdaVel.API;
using NorleRo.Extensions;
using IxdaVel.Driver.Classes;
using IxdaVel.Communication;
using IxdaVel.Communication.Protocols.USB;
using NorleRo.Types;

namespace IxdaVel
{
    public class DriverLibrary : DriverLibraryRuntime {

        public static IDriverLibrary Enable() => Enable(new DriverDefaultConfiguration());

        /// <summary>
        /// A second call replaces both Controller and Runtime, and any earlier endpoint then reads
        /// through the new Controller.
        /// </summary>
        public static IDriverLibrary Enable(IHardwareServices.In configuration) {
            Controller = configuration;
            Runtime = new Endpoint();
            return Runtime;
        }

        private class Endpoint : IDriverLibrary, IHardwareServices.Out
        {
            public API.DriverEndpoint DeviceEndpoint { get; internal set; } = new API.DriverEndpoint();
            public HardwareFunctions Commands { get; internal set; } = new HardwareFunctions();

            private readonly CommIdentification commIdentification = new CommIdentification();

            public virtual async Task<List<HardwareIdentifier>> GetConnectedHardware()
            {
                List<CommIdentifier> commIdentifiers = await Controller.GetConnectedCommIdentifiers();
                // The ports output of IdentifyHardware is discarded; only the hardware identifier
                // list is returned.
                return commIdentification.IdentifyHardware(commIdentifiers, out var ports);
            }


        }

    }
}
