/*
 * Shared read and write protocols for a terminal command set supplied at construction, so the
 * TerminalCommandBase a subclass passes in decides the device. DIDCommand sends the command with
 * its DID suffix and expects an acknowledgement of the same length. ReadParameter then sends the
 * parameter list with a CRC and reads a payload whose size comes from the header. WriteParameter
 * sends the data with a CRC and waits for a ReleaseTransmitterResponseCode acknowledgement against
 * the bare command.
 */
using IxdaVel.ErrorHandling;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;

namespace IxdaVel.Communication {
    internal abstract class HandheldProtocolsBase : ProtocolCollectionBase, IHasParameterProtocols, IHasProtocols {

        readonly TerminalCommandBase commands;

        public override CommType CommType => CommType.Terminal;

        protected override uint ACKNLOWLEDGE_TIMEOUT => 500;

        public HandheldProtocolsBase(TerminalCommandBase baseCommands) {
            commands = baseCommands;
        }

        /// <summary>
        /// The echo check gets the command length minus one; for a 12-byte command that includes
        /// the DID, that is 11.
        /// </summary>
        private ArrayCheck DIDCommandCheck = new ArrayCheck(
            HeaderChecks.EchoResponse(cmd => cmd.Length-1),
            "HTT Response Check");
        public ReadProtocol ReadParameter(byte[] RequestedParameters) {
            var (command, response) = commands.ReadParameter(RequestedParameters);
            return DIDCommand(command)
                .Then(
                    SendDataWithCRC((ByteArray)RequestedParameters).Named("Sending Parameter Arguments"),
                    ReceivePacketHeader(response, ACKNLOWLEDGE_TIMEOUT, numBytes: 5, out var responseLength),
                    ReceiveDataWithCRC( responseLength, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload").ForwardOutput(out var RESPONSE)
                    )
                .Named("Read Parameter")
                .SetOutput(RESPONSE);
        }

        /// <summary>
        /// If commands throws in writeParameter, as HTTCollarCommands does, the exception comes
        /// when this method builds the protocol, not when the protocol runs.
        /// </summary>
        public Protocol WriteParameter(byte[] WriteParameter) {
            var (command,response) = commands.WriteParameter(WriteParameter);
            return DIDCommand(command)
                .Then(
                    SendDataWithCRC((ByteArray)WriteParameter).Named("Sending Parameter Arguments"),
                    GetACK<ReleaseTransmitterResponseCode>(response, ACKNLOWLEDGE_TIMEOUT)
                    )
                .Named("Write Parameter");
        }

        /// <summary>
        /// Expects an acknowledgement exactly as long as the command.
        /// </summary>
        LengthDelegate sameLength => cmd => () => cmd().Length;
        protected Protocol DIDCommand(ByteArray command) {
            Protocol protocol = new Protocol();

            protocol.Add(ProtocolBuilders.SendData(command).Named("Send Command"));
            protocol.Add(ProtocolBuilders.ReceiveACK(
                responseCommand: () => command,
                ResponseLength: sameLength,
                timeout: () => ACKNLOWLEDGE_TIMEOUT,
                HeaderChecks.ResponseCode,DIDCommandCheck
                ));

            return protocol.Named("Handheld Command Setup");
        }
    }
}
