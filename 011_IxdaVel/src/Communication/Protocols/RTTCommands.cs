/*
 * Builds 11-byte release transmitter command frames for the handheld command base: parameter read
 * and write, collar add and remove, and device list requests. Each frame puts its command code in
 * the one-wide field at 0. Parameter frames carry the parameter count at 5, and collar frames
 * carry the device ID at 1 and the type and class at 9 and 10. The base class turns these frames
 * into write/reply pairs, which GetDeviceList does itself through handheldify, and DID supplies
 * the ReleaseTransmitter value.
 */
using System.Linq;
using NorleRo.Classes;
using NorleRo.Types;
using Enumerable = System.Linq.Enumerable;

namespace IxdaVel.Communication.Protocols
{
    internal class RTTCommands : TerminalCommandBase
    {
        private int CMDSIZE = 11;
        private enum _commands : byte
        {
            ReadConfig = 0x00,
            WriteConfig = 0x01,

            // past this point USB Commands have to be split into 2 commands since there is not enough space in the USB command
            DropoffList = 0x80,
            AddDevice = 0x82,
            RemoveDevice = 0x83,
        }

        protected override byte DID => DeviceDID.ReleaseTransmitter;

        /// <summary>
        /// Public form that wraps the raw frame with handheldify, giving the protocol layer the
        /// command together with the reply it should expect.
        /// </summary>
        public (ByteArray Write, ByteArray reply) GetDeviceList(DRANOVEXDeviceType type) => handheldify(getDeviceList(type));

        /// <summary>
        /// The requested device type goes into the two-wide field at 9, behind the DropoffList
        /// code.
        /// </summary>
        private ByteArray getDeviceList(DRANOVEXDeviceType type)
        {
            return new CommandArray(CMDSIZE)
                .Set<_commands>(0, 1, _commands.DropoffList)
                .Set(9, 2, type);
        }

        protected override ByteArray readParameter(byte[] RequestedParameters) => editParameters(_commands.ReadConfig, RequestedParameters);


        protected override ByteArray writeParameter(byte[] RequestedParameters) => editParameters(_commands.WriteConfig, RequestedParameters);

        protected override ByteArray addCollar(IDeviceIdentifier collarID) => editCollars(_commands.AddDevice, collarID);

        protected override ByteArray removeCollar(IDeviceIdentifier collarID) => editCollars(_commands.RemoveDevice, collarID);

        /// <summary>
        /// DeviceType is split so that its type fills byte 9 and its class fills byte 10, while the
        /// ID takes the four-wide field at 1.
        /// </summary>
        private ByteArray editCollars(_commands cmd, IDeviceIdentifier collar) =>
            new CommandArray(CMDSIZE)
               .Set(0, 1, cmd)
               .Set(1, 4, collar.DeviceID)
               .Set(9, collar.DeviceType.JustType())
               .Set(10, collar.DeviceType.JustClass());

        /// <summary>
        /// Only the count of requested parameters is encoded, in the four-wide field at 5; the
        /// parameter bytes are not part of this frame.
        /// </summary>
        private ByteArray editParameters(_commands cmd, byte[] RequestedParameters) =>
            new CommandArray(CMDSIZE).Set(0, 1, cmd).Set(5, 4, RequestedParameters.Length);
    }

}
