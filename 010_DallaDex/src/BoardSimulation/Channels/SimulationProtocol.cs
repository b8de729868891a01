/*
 * Identifiers and fixed byte layouts shared with the simulation app: channel ids, control
 * commands, the header that begins every frame, and a UHF block with receive and transmit
 * frequencies.
 */
using LanmeDex.Types.Attributes;
using NorleRo.Classes;

namespace DallaDex.BoardSimulation.Channels
{
    public class SimulationProtocol
    {

        public SimulationProtocol()
        {
        }

        public enum ChannelID: int
        {
            Interrupt = 0,
            USB = 1,
            UHF = 2,
            Iridium = 3,

            Commands = 204,
        }

        public enum PipeCommand: int
        {
            KillApp = 1,
            SoftReset = 2,
            Alive = 3,
        }

        [ByteStructAttribute]
        public class ChannelHeader: ByteField
        {
            public byte id;
            /// <summary>
            /// Holds a PipeCommand on the Commands channel; SimulationHandle.Send leaves it at
            /// zero.
            /// </summary>
            public byte cmdParam;
            /// <summary>
            /// Length of the parameter block that follows this header, not counting the header
            /// itself.
            /// </summary>
            public ushort headerLength;
            public ushort payloadLength;
        }

        [ByteStructAttribute]
        public class UhfHeader: ByteField
        {
            //Writeable and Readable Area
            public uint rx_frequency;
            public uint tx_frequency;
        }

    }

}
