/*
 * Builds the Bluetooth connect and disconnect protocols for a device. Each method takes a command
 * for the identifier from the inherited commands object and sets it up. It then waits up to
 * CONNECT_WAIT_DURATION for an acknowledgement: an echoed one on connect, a plain one on
 * disconnect. The result is named for tracing.
 */
using NorleRo.Interfaces;
using NorleRo.Logging;
using NorleRo.Types;
using IxdaVel.Communication;
using IxdaVel.Communication.Interfaces;
using IxdaVel.ProtocolFramework;

namespace IxdaVel.API
{
    public sealed class BLEConnectProtocols : BlueoothProtocolBase, IHasConnectProtocols
    {
        /// <summary>
        /// The field is static and not readonly, so a change to it alters the wait for both connect
        /// and disconnect on every instance.
        /// </summary>
        private static uint CONNECT_WAIT_DURATION = 3000; 

        public Protocol Connect(HardwareIdentifier identifier)
        {
            var command = commands.Connect(identifier);

            return ProtocolBuilders.Run(
                 ProtocolBuilders.SetupCommand(command, 0),
                 ProtocolBuilders.GetEchoACK(command, CONNECT_WAIT_DURATION)
                 ).Named("Connect Device Bluetooth");
        }
        public Protocol Disconnect(HardwareIdentifier identifier)
        {
            var command = commands.Disconnect(identifier);
            return ProtocolBuilders.Run
                (
                    ProtocolBuilders.SetupCommand(command, 0),
                    ProtocolBuilders.GetACK(command, CONNECT_WAIT_DURATION)
                ).Named($"{nameof(Disconnect)} {identifier}");
        }
    }
}
