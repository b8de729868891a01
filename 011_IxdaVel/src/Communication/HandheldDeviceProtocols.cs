/*
 * Composes protocol steps that talk to one collar through the handheld terminal. Commands come
 * from an HTTCollarCommands built for the collar ID. Each public method first runs HTTCommand,
 * which sends the command and waits for an acknowledgement one byte longer than the command. It
 * then chains the read steps with Then and exposes the final payload as the protocol's output.
 * Writing gets an error protocol instead of a command.
 */
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;

namespace IxdaVel.Communication {
    public partial class HandheldDeviceProtocols : ProtocolCollectionBase, IHasParameterProtocols, IHasProtocols {

        HTTCollarCommands commands;

        public override CommType CommType => CommType.Terminal;

        /// <summary>
        /// Inside this class the name resolves to this field rather than to the inherited
        /// ACKNLOWLEDGE_TIMEOUT property, so every step here waits with 250.
        /// </summary>
        uint ACKNLOWLEDGE_TIMEOUT = 250;

        public HandheldDeviceProtocols(uint CollarID) {
            commands = new HTTCollarCommands((int)CollarID);
        }

        /// <summary>
        /// Sequence: command and echo, then the parameter list with CRC, a 5-byte header, then a
        /// payload sized by the length announced in the header.
        /// </summary>
        public ReadProtocol ReadParameter(byte[] RequestedParameters) {
            var (command, response) = commands.ReadParameter(RequestedParameters);

            return HTTCommand(command)
                .Then(
                    SendDataWithCRC((ByteArray)RequestedParameters).Named("Sending Parameter Arguments"),
                    ReceivePacketHeader(response, ACKNLOWLEDGE_TIMEOUT, numBytes: 5, out var responseLength),
                    ReceiveDataWithCRC(responseLength, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload").ForwardOutput(out var RESPONSE)
                    )
                .Named("Read Parameter Handheld")
                .SetOutput(RESPONSE);
        }

        /// <summary>
        /// Maps a command source to its length plus one. For example, an 11-byte command with its
        /// DID appended is 12 bytes, so a 13-byte acknowledgement is expected.
        /// </summary>
        LengthDelegate cmdPlusDID => cmd => () => cmd().Length + 1;
        Protocol HTTCommand(ByteArray command) {
            Protocol protocol = new Protocol();


            protocol.Add(ProtocolBuilders.SendData(command).Named("Send Command"));
            protocol.Add(ProtocolBuilders.ReceiveACK(
                responseCommand: () => command,
                ResponseLength: cmdPlusDID,
                timeout: () => ACKNLOWLEDGE_TIMEOUT,
                HeaderChecks.ResponseCode,HTTCommandCheck
                ));

            return protocol.Named("Handheld Command Setup");
        }

        /// <summary>
        /// The echo check is given the full command length, whereas the base class's check is given
        /// one byte less.
        /// </summary>
        private ArrayCheck HTTCommandCheck = new ArrayCheck(
            HeaderChecks.EchoResponse(cmd => cmd.Length),
            "HTT Response Check");

        /// <summary>
        /// As in HandheldProtocols: writing is not available through the terminal.
        /// </summary>
        public Protocol WriteParameter(byte[] WriteParameter) => ProtocolBuilders.ErrorProtocol(new NotImplementedException("not implemented"));

        public ReadProtocol GetInfoPacket(DRANOVEXDeviceType type) {
            var MAXDATA = 512;
            var (command,response) = commands.GetInfoPacket();

            // Unlike ReadParameter, no parameter list is sent. After the echo, the 5-byte header
            // is read, and then the CRC-checked payload is read with MAXDATA as its length.
            return HTTCommand(command)
                .Then(
                    ReceivePacketHeader(response,ACKNLOWLEDGE_TIMEOUT,5,out var responseLength).Named("Packet Header"),
                    ReceiveDataWithCRC(MAXDATA, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload").ForwardOutput(out var INFOPACKET)
                )
                .Named("Read Info Handheld")
                .SetOutput(INFOPACKET);
        }
    }
}
