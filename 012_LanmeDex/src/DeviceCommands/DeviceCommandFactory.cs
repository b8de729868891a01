/*
 * Base for subsystem command sets: a subclass supplies the subsystem byte and builds commands
 * whose three parameter bytes hold one chosen value.
 */
using NorleRo;
using NorleRo.Classes;

namespace LanmeDex.DeviceCommands
{
    public abstract class DeviceCommandFactory : IDeviceCommandDefinitions
    {
        protected abstract byte Subsystem { get; }

        /// <summary>
        /// Sets the top bit, for example 0x05 becomes 0x85.
        /// </summary>
        protected static byte useTimeoutProtocol(byte subsystem) => (byte)(0x80 | subsystem);
        protected virtual DeviceCommand set(byte first, byte second, byte third) => new(Subsystem, ByteList.Create(first, second, third));
        protected DeviceCommand SetFirstParameter(byte first) => set(first, 0, 0);
        protected DeviceCommand SetSecondParameter(byte second) => set(0, second, 0);
    }
}
