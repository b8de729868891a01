/*
 * Turns raw commands from subclasses into command and response pairs for the terminal. Each public
 * method calls one abstract builder and passes the result through handheldify, which appends the
 * subclass's DID byte.
 */
using IxdaVel.Configuration.Commands;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication {
    public abstract class TerminalCommandBase {
        protected abstract byte DID { get; }

        protected abstract ByteArray readParameter(byte[] RequestedParameters);
        protected abstract ByteArray writeParameter(byte[] RequestedParameters);
        protected abstract ByteArray addCollar(IDeviceIdentifier collarID);
        protected abstract ByteArray removeCollar(IDeviceIdentifier collarID);

        public (ByteArray Command, ByteArray Response) AddCollar(IDeviceIdentifier collarID) => handheldify(addCollar(collarID));

        public (ByteArray Command, ByteArray Response) RemoveCollar(IDeviceIdentifier collarID) => handheldify(removeCollar(collarID));

        public (ByteArray Command, ByteArray Response) ReadParameter(byte[] RequestedParameters) => handheldify(readParameter(RequestedParameters));

        public (ByteArray Command, ByteArray Response) WriteParameter(byte[] RequestedParameters) => handheldify(writeParameter(RequestedParameters));

        protected (ByteArray Command, ByteArray Response) handheldify(ByteArray arr) {
            // The copy is taken before the DID is appended, so Response holds only the raw bytes.
            // For example, an 11-byte command gives a 12-byte Command and an 11-byte Response.
            var copy = arr.Copy();
            arr = ByteArray.Concat(arr, new[] { DID });
            return (arr, copy);
        }
    }
}
