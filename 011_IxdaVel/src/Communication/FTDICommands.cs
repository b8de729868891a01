/*
 * Builds the 7-byte command frames for the FTDI link. Byte 0 holds the command code, and the
 * connect frame also carries the target device's identity.
 */
using IxdaVel.Configuration.Commands;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    public class FTDICommands
    {
        public ByteArray GetInfoPacket()
        {
            return new CommandArray(7).Set(0, 1, FTDICommand.GetInfoPacket);
        }

        public ByteArray GetCollarList()
        {
            return new CommandArray(7).Set(0, 1, FTDICommand.GetColList);
        }

        /// <summary>
        /// Frame layout: byte 0 is the connect code, bytes 1–4 are the device ID and bytes 5–6 are
        /// the device type.
        /// </summary>
        public ByteArray Connect(IDeviceIdentifier identifier)
        {
            return new CommandArray(7)
                .Set(0, 1, FTDICommand.ConnToCol)
                .Set(1, 4, identifier.DeviceID)
                .Set(5, 2, identifier.DeviceType);
        }
    }
}
