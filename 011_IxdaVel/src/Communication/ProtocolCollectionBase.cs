/*
 * Base for protocol collections, providing a transport type, a shared device-command helper and a
 * default acknowledgement timeout of 500.
 */
using IxdaVel.Configuration.Commands;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication {
    public abstract class ProtocolCollectionBase {
        public abstract CommType CommType { get; }

        /// <summary>
        /// Because this field is static, one instance serves every collection.
        /// </summary>
        static DeviceCommandProtocol deviceCommandProtocol = new DeviceCommandProtocol();
        protected Protocol deviceCommand(byte subsystem, ByteArray deviceCommand) => deviceCommandProtocol.DeviceCommand(subsystem, deviceCommand);

        protected virtual uint ACKNLOWLEDGE_TIMEOUT => 500;
    }
}
