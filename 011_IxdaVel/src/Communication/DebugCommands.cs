/*
 * Reads one parameter from a debug identifier by replaying its recorded command through the
 * default parameter protocol for its comm type. The parameter number is taken from fixed bytes of
 * the command. When no such protocol exists, a completed failed task is returned.
 */
using MoreLinq;
using IxdaVel.Driver.CommHandles;
using NorleRo.Classes;
using NorleRo.Threading;
using static NorleRo.Classes.ToByteArraySerializers;
using static NorleRo.Classes.FromByteArrayDeserializers;

namespace IxdaVel.Communication
{
    public static class DebugCommands
    {
        static ProtocolManager manager = new ProtocolManager(
            new USBProtocols(),
            new RFProtcols(),
            new FTDIProtocols()     
            );

        /// <summary>
        /// Reads a single parameter from a device command using the default protocol
        /// </summary>
        public static Task<Failable<ByteArray>> ReadParameter(DebugIdentifier identifier)
        {
            // The protocol is looked up by comm type alone, not by the full identifier.
            if (manager.TryGetDefaultProtocol<IHasParameterProtocols>(identifier.CommType, out var device))
            {
                // Bytes 5 and 6 of Cmd are read big-endian: for example 0x01, 0x02 gives 258.
                var cmd = identifier.Cmd.Slice(5, 2).ToByteArray().ToInt(Endian.Big);
                var protocol = device.ReadParameter(new ByteArray(cmd));
                var token = new CancelTokenSource();
                return new ProtocolExecution().ExecuteReadProtocol(identifier, protocol, token);
            }
            else
                return Task.FromResult(Failable.Error<ByteArray>(new Exception("Protocol not found")));

        }



    }
}
