/*
 * Builds the 11-byte commands that the handheld terminal itself understands: reading and writing
 * configuration, listing its collars, and adding or removing a collar. Each builder puts an opcode
 * from the nested enum into byte 0 and then fills collar-ID or parameter-count fields. The
 * inherited handheldify appends the terminal's DID byte and keeps the bare command as the expected
 * response.
 */
using IxdaVel.Configuration.Commands;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication {
    public sealed class HHTCommands : TerminalCommandBase{
        protected override byte DID => DeviceDID.HandheldTerminal;

        int CMDSIZE = 11;
        public (ByteArray Command, ByteArray Response) GetDeviceList() => handheldify(getCollarList());

        ByteArray getCollarList() => new CommandArray(CMDSIZE)
            .Set(0, 1, _commands.CollarList);

        /// <summary>
        /// Only the count of requested parameters goes into bytes 5-8. The parameter bytes
        /// themselves are sent by a later protocol step.
        /// </summary>
        protected override ByteArray readParameter(byte[] RequestedParameters) => new CommandArray(CMDSIZE)
            .Set(0, 1, _commands.ReadConfig)
            .Set(5, 4, RequestedParameters.Length)
            ;

        protected override ByteArray writeParameter(byte[] writeParameterLength) => new CommandArray(CMDSIZE)
            .Set(0, 1, _commands.WriteConfig)
            .Set(5, 4, writeParameterLength.Length)
            ;

        /// <summary>
        /// The collar ID fills bytes 1-4, and byte 9 is set to 1.
        /// </summary>
        protected override ByteArray addCollar(IDeviceIdentifier collarID) {
            return new CommandArray(CMDSIZE)
            .Set(0, 1, _commands.AddCollar)
            .Set(1, 4, collarID.DeviceID)
            .Set(9, 1, 1)
            ;
        }

        protected override ByteArray removeCollar(IDeviceIdentifier collarID) => new CommandArray(CMDSIZE)
            .Set(0, 1, _commands.RemoveCollar)
            .Set(1, 4, collarID.DeviceID)
            ;

        enum _commands : byte {
            ReadConfig = 0,
            WriteConfig = 1,
            CollarList = 0x80,
            AddCollar = 0x82,
            RemoveCollar = 0x83
        }
    }
}
