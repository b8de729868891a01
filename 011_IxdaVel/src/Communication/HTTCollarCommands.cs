/*
 * Builds terminal commands aimed at one collar. The collar's ID is fixed at construction and
 * written into bytes 1-4. Only reading configuration and fetching the info packet produce a
 * command. The other overrides throw NotSupportedException, so the inherited WriteParameter,
 * AddCollar and RemoveCollar throw on this type.
 */
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication {
    public sealed partial class HTTCollarCommands : TerminalCommandBase {
        readonly int collarID;

        protected override byte DID => DeviceDID.HandheldTerminal;

        int CMDSIZE = 11;
        public HTTCollarCommands(int CollarID) {
            collarID = CollarID;
        }

        public (ByteArray Command, ByteArray Response) GetInfoPacket() => handheldify(infoPacket);

        /// <summary>
        /// This uses the same layout as the terminal's own read, except for opcode 0x84, the collar
        /// ID and the byte-9 flag.
        /// </summary>
        protected override ByteArray readParameter(byte[] RequestedParameters) => new CommandArray(CMDSIZE)
            .Set(0, 1, _commands.ReadConfig)
            .Set(1, 4, collarID)
            .Set(9, 1, 1)
            .Set(5, 4, RequestedParameters.Length);

        /// <summary>
        /// Because this is an expression-bodied property, each read builds a fresh array.
        /// </summary>
        ByteArray infoPacket => new CommandArray(CMDSIZE)
            .Set(0, 1, _commands.GetInfoPacket)
            .Set(1, 4, collarID);

        /// <summary>
        /// Collar commands through the terminal exist only for reading (above); writing the collar's
        /// parameters and a collar's own device list have no command here.
        /// </summary>
        protected override ByteArray writeParameter(byte[] RequestedParameters) => throw new NotSupportedException("Writing collar parameters through the terminal");
        protected override ByteArray addCollar(IDeviceIdentifier collarID) => throw new NotSupportedException("A collar keeps no device list");
        protected override ByteArray removeCollar(IDeviceIdentifier collarID) => throw new NotSupportedException("A collar keeps no device list");

        enum _commands : byte {
            ReadConfig = 0x84,
            GetInfoPacket = 0x81

        }
    }
}
