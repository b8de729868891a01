/*
 * Base for one logical channel over the simulation pipe. Each frame is a serialized ChannelHeader
 * (channel id, parameter block length, payload length), then the channel's parameter block from
 * GenerateChannelHeader, then the payload. Receive asks the transport for the whole frame and
 * checks the channel id and both lengths against what this handle expects. It then hands the bytes
 * after the header to ProcessReceivedMessage. WithHeader fills the parameter block from a
 * ByteField Config and strips it off again on receive.
 */
using CoreLib.Networking;
using System.Text.Json;
using IxdaVel.Driver;
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.CleanUp;
using NorleRo.Classes;

using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Threading;
using CommID = NorleRo.Types.CommIdentifier;
using DevID = NorleRo.Types.HardwareIdentifier;

namespace DallaDex.BoardSimulation.Channels
{

    public abstract class SimulationHandle: Scope, ICommHandle
    {
        /// <summary>Provides the channel Identifier used by the SimulationApp</summary>
        public abstract SimulationProtocol.ChannelID Channel { get; }

        public required IComm Comm { get; set; }
        /// <summary>
        /// Shared by all handles; its ItemLength is the fixed size of the frame header.
        /// </summary>
        static ByteFieldCtor.Typed<SimulationProtocol.ChannelHeader> protHeader = new() { Ctor = ByteField.CreateConstructor<SimulationProtocol.ChannelHeader>() };
        public Task ReadFlush() => Task.CompletedTask;

        public bool IsOpen => Comm.IsOpen;

        public CommID CommIdentifier { get; set; } = CommID.UNDEFINED;
        public DevID ConnectedDevice { get; set; } = DevID.UNDEFINED;

        /// <summary>
        /// Zero by default, meaning frames carry no parameter block.
        /// </summary>
        public virtual int ParamLength { get; }

        protected SimulationHandle() { }

        public virtual async Task<Failable> Send(ByteArray payload, string name)
        {
            ByteList chPayload = protHeader.Serialize(new()
            {
                id = (byte)Channel,
                headerLength = (ushort)ParamLength,
                payloadLength = (ushort)payload.Length,
            });

            var header = GenerateChannelHeader();
            // A parameter block of any size other than ParamLength aborts the send before anything
            // is written.
            if (header.Length != ParamLength)
                return new Exception("Invalid parameter length");

            if (header.Length > 0)
                chPayload.Add(header);
            chPayload.Add(payload);
            return await Comm.Write(chPayload);
        }
        public virtual async Task<Failable<ByteArray>> Receive(int cnt, string name, uint TimeoutMS = 0)
        {
            // For example, a 4-byte payload on a channel with an 8-byte parameter block expects 12
            // bytes plus the header size.
            var expCnt = cnt + ParamLength + protHeader.Ctor.ItemLength;
            var response = await Comm.Read(expCnt, (int)TimeoutMS);

            if (response.Failed)
                return response.Exception;

            //Check Header
            {
                // Byte 0 is the header's id field; a frame for another channel is rejected before
                // the lengths are checked.
                if (response.Value[0] != (byte)Channel)
                    return new Exception($"Invalid channel {response.Value[0]}, expected {Channel} ({(byte)Channel})");

                ByteArray paramBlock = new();
                // paramBlock receives everything after the header: the parameter block first, then
                // the payload.
                var header = protHeader.Deserialize(response.Value, out paramBlock);

                // These checks together require headerLength to equal ParamLength and
                // payloadLength to equal cnt, and the announced frame size to match expCnt.
                var sumByteCount = protHeader.Ctor.ItemLength + header.headerLength + header.payloadLength;
                if (sumByteCount != expCnt)
                    return new Exception($"Invalid received byte count");
                //Check paramLength
                if (header.headerLength != ParamLength)
                    return new Exception($"Invalid Parameterlength");
                if (header.payloadLength != cnt)
                    return new Exception("Invalid Channel header Payload length");

                return ProcessReceivedMessage(header, paramBlock);
            }
        }

        //Overrides should implement
        protected virtual ByteArray GenerateChannelHeader() => new(0);
        /// <summary>
        /// By default the parameter block and payload are returned together unchanged.
        /// </summary>
        protected virtual Failable<ByteArray> ProcessReceivedMessage(SimulationProtocol.ChannelHeader header, ByteArray message) => message;

        public abstract class WithHeader<TArgument>: SimulationHandle
            where TArgument: ByteField, new()
        {
            public TArgument Config { get; set; }

            /// <summary>
            /// Equals the serialized size of TArgument, so the base Send and Receive checks use it.
            /// </summary>
            public sealed override int ParamLength => channelHeader.Ctor.ItemLength;

            protected virtual Failable<ByteArray> ProcessReceivedMessage(TArgument header, ByteArray message) => message;

            protected sealed override Failable<ByteArray> ProcessReceivedMessage(SimulationProtocol.ChannelHeader header, ByteArray message)
            {
                // Splits off the TArgument block; what remains must match the payload length
                // announced in the frame header.
                var ch = channelHeader.Deserialize(message, out ByteArray payload);
                if (payload.Length != header.payloadLength)
                    return new Exception($"Unexpected Payload length {payload.Length}, expected {header.payloadLength} from header");
                return ProcessReceivedMessage(ch, payload);
            }

            /// <summary>
            /// Config is serialized anew on every send.
            /// </summary>
            protected sealed override ByteArray GenerateChannelHeader() => channelHeader.Serialize(Config);

            ByteFieldCtor.Typed<TArgument> channelHeader = new() { Ctor = ByteField.CreateConstructor<TArgument>() };
        }
        public interface IComm: IScope
        {
            ICancelEvent Cancelations { get; }
            Task<Failable<ByteArray>> Read(int count, int timeout = 0);
            Task<Failable> Write(ByteArray message, int timeout = 0);
            bool IsOpen { get; }
        }
    }
}
