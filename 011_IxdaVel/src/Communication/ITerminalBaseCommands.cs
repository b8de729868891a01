/*
 * Pairs each parameter read or write request with the bytes it writes and the reply it expects.
 */
using NorleRo.Classes;

namespace IxdaVel.Communication
{
    interface ITerminalBaseCommands
    {
        (ByteArray Write, ByteArray reply) ReadParameter(byte[] RequestedParameters);
        (ByteArray Write, ByteArray reply) WriteParameter(byte[] RequestedParameters);
    }
}
