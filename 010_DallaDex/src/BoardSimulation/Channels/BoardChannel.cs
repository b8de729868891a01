/*
 * Provides simulation handles for two board channels. The USB handle only reports its channel. The
 * UHF handle reads a UhfHeader and rejects any message whose receive frequency differs from the
 * configured one.
 */
using DallaDex.BoardSimulation;
using NorleRo.Classes;
using static DallaDex.BoardSimulation.Channels.SimulationProtocol;
using System;


namespace DallaDex.BoardSimulation.Channels
{
    public class BoardChannel
    {
        public class USB : SimulationHandle
        {
            public override ChannelID Channel => ChannelID.USB;
        }

        public class UHF : SimulationHandle.WithHeader<UhfHeader>
        {
            public override ChannelID Channel => ChannelID.UHF;

            protected override Failable<ByteArray> ProcessReceivedMessage(UhfHeader header, ByteArray message)
            {
                // A mismatch is returned as the failed result, not thrown. A matching frequency
                // passes the message body through unchanged.
                if(header.rx_frequency != Config.rx_frequency)
                    return new Exception($"Invalid receive Frequency {header.rx_frequency}, configurated frequency is {Config.rx_frequency}");

                return message;
            }
        }
    }
}
