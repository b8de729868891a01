/*
 * Sends and reads configuration data (parameters and schedules) in numbered packets over RF. Reads
 * send a command, optionally followed by a CRC-checked argument block, then loop on
 * acknowledgements that each announce a packet's size and position until the last packet arrives.
 * Writes cut the data into fixed-size chunks, build a header per chunk through a WriteCommand
 * delegate, and send each chunk as command, ACK, data with CRC, ACK.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using IxdaVel.ProtocolFramework;
using IxdaVel.Driver;
using IxdaVel.Configuration.Commands;
using static SelreTra.Protocol.Types.ScheduleRequests;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;
using IxdaVel.Types;

namespace IxdaVel.Communication;
public class RFConfigProtocols : IHasParameterProtocols, IHasScheduleProtocols
{

    private static configWriter configProtocols = new configWriter();
    private class configWriter : ConfigProtocols_RF_BLE
    {
        protected override uint PACKET_SIZE => 128;

        public static RFCommands Commands = new RFCommands();


        /// <summary>
        /// Produces the 7-byte packet header: byte 0 the write-config opcode, bytes 1–2 the config
        /// type little-endian, then packet number, total packets and packet size, each cast to a
        /// byte so only their low 8 bits are sent.
        /// </summary>
        public WriteCommand ConfigCommand(short configType) =>
            (no, total, size) => (ByteArray)new CommandArray(7).Set(0, 1, FTDICommand.WriteConfig)
                                    .Set(1, 2, configType, Endian.Little)
                                    .Set(3, (byte)no)
                                    .Set(4, (byte)total)
                                    .Set(5, (byte)size);

    }

    public ReadProtocol ReadParameter(byte[] RequestedParameters)
    {
        var cmd = configWriter.Commands.ReadParameter(RequestedParameters);
        return configProtocols.ReadConfig(cmd, RequestedParameters).Named("Read Parameter RF");
    }


    public Protocol WriteParameter(byte[] WriteParameter)
    {
        // Parameters are written with config type 0, while schedules derive theirs from schedule
        // type and user flag.
        var cmd = configProtocols.ConfigCommand(0);
        return configProtocols.WriteConfig(WriteParameter, cmd).Named("Write Parameter RF");
    }

    public ReadProtocol ReadSchedule(VASScheduleType scheduleType, bool isUser)
    {
        var cmd = configWriter.Commands.ReadSchedule(scheduleType, isUser);
        return configProtocols.ReadConfig(cmd).Named("Read Schedule RF");
    }

    public Protocol WriteSchedule(ByteArray scheduleArray, VASScheduleType scheduleType, bool isUser)
    {
        var configType = GetConfigType(scheduleType, isUser);
        var cmd = configProtocols.ConfigCommand(configType);
        return configProtocols.WriteConfig(scheduleArray, cmd).Named("Write Parameter RF");
    }
}


internal class ConfigProtocols_RF_BLE
{
    public delegate ByteArray WriteCommand(int packetNo, int totalPackets, uint packetSize);


    protected virtual uint PACKET_READ_TIMEOUT { get; } = 1000;
    protected virtual uint PACKET_SIZE { get; } = 128;
    protected virtual uint PACKET_ACK_TIMEOUT { get; } = 1000;


    public ReadProtocol ReadConfig(ByteArray cmd)
    {
        return Run(
                        SetupCommand(cmd),
                        ReadPackets(cmd).CollectOutput(out var output)
                       ).SetOutput(output).Named("Read Config");
    }

    private IProtocolReadAction ReadPackets(ByteArray cmd)
    {
        // Each ACK carries the following payload length in bytes 3–4, the current packet number in
        // byte 5 and the total in byte 6. The loop stops once current reaches total, for example
        // after packet 3 of 3.
        return Repeat(
                        GetACK(cmd, PACKET_READ_TIMEOUT).ExtractValue(arr => (int)arr.ExtractValue(3, 2), out var responseSize)
                       .ExtractValue(arr => arr[5], out var CurrentPacket)
                       .ExtractValue(arr => arr[6], out var TotalPackets)
                       ,
                        ReceiveDataWithCRC(responseSize, PACKET_READ_TIMEOUT).CollectOutput(out var data)
                        .Named("Receive Packet Data")
                        ).Until(() => CurrentPacket() >= TotalPackets())
                         .SetOutput(data).Named("Receive Payload");
    }

    public ReadProtocol ReadConfig(ByteArray cmd, ByteArray parameter)
    {
        return Run(
                SetupCommand(cmd),
                SendDataWithCRC(parameter).Named("Send Parameter Arguments"),
                ReadPackets(cmd).CollectOutput(out var output)
               )
               .SetOutput(output)
               .Named("Read Config");
    }

    public Protocol WriteConfig(ByteArray Arguments, WriteCommand command)
    {
        // Splits into PACKET_SIZE chunks and keeps the short remainder, so 300 bytes give 128, 128
        // and 44; empty input still yields one empty packet.
        var packetData = Arguments.Batch((int)PACKET_SIZE, yieldRemainder: true).DefaultIfEmpty(new ByteArray()).ToList();

        var batchCount = packetData.Count;
        var pNo = 0;
        var packets = new List<packet>();
        foreach (var pd in packetData)
        {
            // Every header carries the full PACKET_SIZE, even for a shorter last chunk.
            var cmd = command(pNo, batchCount, PACKET_SIZE);
            packets.Add(new packet(pd, cmd, pNo));
            pNo++;
        }
        var build = (packet pkt) => Run(
                        SendCommandGetACK(pkt.Command, PACKET_ACK_TIMEOUT),
                        pkt.Data.SendDataWithCRC().Named($"Sending Packet Data Packet {pkt.PacketNo}/{batchCount}"),
                        GetACK(pkt.Command, PACKET_ACK_TIMEOUT)
                       ).Named($"Send data in {PACKET_SIZE} size blocks");

        // p is shared by the send step and the Until check: each check pops the next packet into p
        // for the following pass. The loop ends when Pop gives null, which leaves the list
        // drained.
        var p = packets.Pop();
        return Repeat(
                        ProtocolBuilders.Execute(handle => build(p!).Execute(handle), "Send Packet")
                      ).Until(() =>
                        {
                            p = packets.Pop();
                            return p is null;
                        }).AsProtocol().Named("Write Config");
    }

    private record packet(ByteArray Data, ByteArray Command, int PacketNo);
}
