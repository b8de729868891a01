/*
 * Builds a seven-byte device command that holds the DeviceCmd code, a subsystem byte and then the
 * argument bytes.
 */
using IxdaVel.Configuration.Commands;
using NorleRo.Classes;

namespace IxdaVel.Communication {
    public class DevCommands {
        byte getCommand(FTDICommand cmd) => (byte)cmd;
        /// <summary>
        /// Offsets 0 and 1 take one byte each, and the arguments fill three bytes starting at
        /// offset 2.
        /// </summary>
        public ByteArray DeviceCommand(byte subsystem, byte[] arguments) =>
            new CommandArray(7)
            .Set(0, 1, (int)getCommand(FTDICommand.DeviceCmd))
            .Set(1, 1, (int)subsystem)
            .Set(2, 3, (ByteArray)arguments);
    }
}
