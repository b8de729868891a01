/*
 * Sends control commands to the simulation app on the Commands channel. Each command is a bare
 * ChannelHeader whose cmdParam holds a PipeCommand. Alive waits for the same bytes to come back,
 * while KillApp and SoftReset only write, and they dispose the channel after a successful write.
 */
using LanmeDex.Types;
using LanmeDex.Types.Attributes;
using NorleRo.Classes;
using NorleRo.Types;

namespace DallaDex.BoardSimulation.Channels
{
    public sealed class ControlBoardChannel: SimulationHandle
    {
        const int TIMEOUT = 1_000;

        public override SimulationProtocol.ChannelID Channel { get; } = SimulationProtocol.ChannelID.Commands;

        public async Task<bool> Alive()
        {
            var header = new SimulationProtocol.ChannelHeader { id = (byte)Channel, cmdParam = (byte)SimulationProtocol.PipeCommand.Alive };
            var msg = header.Serialize();

            var writeRes = await Comm.Write(msg);
            if (!writeRes.Success)
                return false;

            // The reply must equal the sent header; SimulationBoard's Comm.Read drops one trailing
            // byte if the reply is one byte longer than requested.
            var response = await Comm.Read(msg.Length);

            return response.Success && response.Value.SequenceEqual(msg);
        }

        /// <summary>Attempt to Kill the System. Usually useless, because killing the SimulationApp ends the connection</summary>
        public async Task<Failable> KillApp()
        {
            //SimulationApp runtime might exit before sending a feedback message
            var res = await sendCommandByte((byte)SimulationProtocol.PipeCommand.KillApp);
            if (res.Success)
                Dispose();
            return res;
        }

        /// <summary>Tries to make the Simulation App reinitialize</summary>
        public async Task<Failable> SoftReset()
        {
            var res = await sendCommandByte((byte)SimulationProtocol.PipeCommand.SoftReset);
            if (res.Success)
                Dispose();
            return res;
        }

        /// <summary>
        /// Writes the header with TIMEOUT; no reply is read.
        /// </summary>
        Task<Failable> sendCommandByte(byte command)
        {
            var data = new SimulationProtocol.ChannelHeader
            {
                id = (byte)Channel,
                cmdParam = command
            };

            return Comm.Write(data.Serialize(), TIMEOUT);
        }
    }
}
