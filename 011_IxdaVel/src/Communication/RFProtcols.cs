/*
 * Assembles RF protocol sequences that read and write parameters, schedules, data sectors and
 * firmware. Each method takes a frame from the shared RFCommands builder and chains send, ACK,
 * CRC-checked transfer and receive steps through ProtocolBuilders. The result is a protocol that
 * is later executed against a comm handle. Writes split payloads into 128-byte batches and stamp
 * each frame with its packet number, last index and length. ReadData and WriteFirmware run their
 * own loops inside async delegates and stop at the first failed step.
 */
using System;
using System.Linq;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using IxdaVel.Configuration.Commands;
using IxdaVel.HelperTypes;
using IxdaVel.Types;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;
using NorleRo.CRC;

namespace IxdaVel.Communication
{
    public class RFProtcols : ProtocolCollection, IHasParameterProtocols, IHasProtocols, IHasDataProtocols, IHasFirmwareProtocols, IHasScheduleProtocols
    {
        /// <summary>
        /// Timeout used for ACKs and for the sector and packet headers.
        /// </summary>
        static uint RF_ACK_TIMEOUT = 1500;
        static uint RF_PACKET_READ_TIMEOUT = 20000;
        /// <summary>
        /// Wait inserted after each sector in ReadData before the next request.
        /// </summary>
        static uint RF_NEXT_PAGE_COOLDOWN = 200;

        /// <summary>
        /// Batch size for schedule and parameter writes; each batch length is stored in one frame
        /// byte.
        /// </summary>
        static int PACKETSIZE = 128;

        private readonly RFCommands commands = new RFCommands();

        public override CommType CommType => CommType.UHF;

        public ReadProtocol ReadParameter(byte[] RequestedParameters)
        {
            ByteArray cmd = commands.ReadParameter(RequestedParameters);
            return ReadParameter(cmd, RequestedParameters);
        }

        /// <summary>
        /// Each ACK header gives the next packet's size (bytes 3–4), its index (byte 5) and the
        /// total count (byte 6). The loop receives one CRC-checked packet per header and ends once
        /// the latest index reaches the total, so a header with index 2 and total 2 makes its
        /// packet the last.
        /// </summary>
        public ReadProtocol ReadParameter(ByteArray cmd, byte[] RequestedParameters)
        {
            return ProtocolBuilders.Run(
                ProtocolBuilders.SetupCommand(cmd),
                ProtocolBuilders.SendDataWithCRC(RequestedParameters).Named("Send Parameter Arguments"),

                //Loop until we have collected all packets
                ProtocolBuilders.Repeat(
                    ProtocolBuilders.GetACK(cmd, RF_PACKET_READ_TIMEOUT)
                        .ExtractValue(arr => (int)arr.ExtractValue(3, 2), out var PacketSize) //Get Collected Packet Size
                        .ExtractValue(arr => arr[5], out var CurrentPacket) //Will be updated every inner loop
                        .ExtractValue(arr => arr[6], out var TotalPackets), //How many packets we need to collect
                    ProtocolBuilders.ReceiveDataWithCRC(PacketSize, RF_PACKET_READ_TIMEOUT).CollectOutput(out var output).Named("Receive Packet Data")
                ).Until(() => CurrentPacket() >= TotalPackets() )
                    .Named("Receive Payload")
            ).Named("Read Parameter RF").SetOutput(output);
        }

        /// <summary>
        /// Uses one header and one packet: the ACK, given a longer 10000 timeout, supplies the
        /// payload size in bytes 3–4.
        /// </summary>
        public ReadProtocol ReadSchedule(VASScheduleType type, bool IsUser)
        {
            ByteArray cmd = commands.ReadSchedule(type, IsUser);

            return ProtocolBuilders.Run(
                ProtocolBuilders.SetupCommand(cmd), //Send Config Request
                ProtocolBuilders.GetACK(cmd, 10000).ExtractValue(arr => (int)arr.ExtractValue(3, 2), out var PacketSizebytes),  //Read Header
                ProtocolBuilders.ReceiveDataWithCRC(PacketSizebytes, RF_PACKET_READ_TIMEOUT).CollectOutput(out var output).Named("Receive Packet Data")
            ).Named($"Read {type} Schedule RF").SetOutput(output);
        }

        public Protocol WriteSchedule(ByteArray scheduleArray, VASScheduleType scheduleType, bool isUser)
        {
            var batches = ParameterBatcher.Batch(scheduleArray, PACKETSIZE);
            // The lambda captures packetNo and increments it on each call, so frames are numbered
            // in the order the constructor runs.
            byte packetNo = 0;

            Func<byte[], IProtocolAction> commandConstructor = batch =>
            {
                var arr = commands.WriteSchedule(scheduleType, isUser).Edit();
                arr[3] = packetNo;
                arr[4] = (byte)(batches.Count - 1);
                // Byte 4 holds the index of the last batch, so with three batches every frame
                // carries 2 there while byte 3 runs 0, 1, 2.
                arr[5] = (byte)(batch.Length);

                packetNo++;

                return (
                    ProtocolBuilders.SetupCommand(arr)
                    .Then(
                        ProtocolBuilders.SendDataWithCRC(batch)
                        .Named($"Sending Argument Packet {packetNo - 1}/{batches.Count}"),
                        ProtocolBuilders.GetEchoACK(arr, RF_ACK_TIMEOUT)
                    )
                    .Named($"Send data in {PACKETSIZE} size blocks")
                );
            };


            // ToArray calls the constructor once per batch right away, so numbering is fixed when
            // the protocol is built.
            return ProtocolBuilders.Run(batches.Select(b => commandConstructor(b)).ToArray()).Named("Write Schedule UHF");
        }

        public Protocol WriteParameter(byte[] WriteParameter)
        {
            byte packetNo = 0;
            var batches = ParameterBatcher.Batch(WriteParameter, PACKETSIZE);

            Func<byte[], Protocol> commandConstructor = batch =>
            {
                var arr = commands.WriteConfig().Edit();
                arr[3] = packetNo;
                arr[4] = (byte)(batches.Count - 1);
                arr[5] = (byte)batch.Length;

                packetNo++;

                return (
                    ProtocolBuilders.Run(
                        ProtocolBuilders.SetupCommand(arr),
                        ProtocolBuilders.SendDataWithCRC(batch).Named($"Sending Argument Packet {packetNo - 1}/{batches.Count}"),
                        ProtocolBuilders.GetEchoACK(arr, RF_ACK_TIMEOUT)
                    )
                    .Named($"Send data in {PACKETSIZE} size blocks")
                );
            };

            // The first step is built from six zero bytes and so is sent as packet 0. The counter
            // is then reset so that the real batches also start at 0.
            var first = commandConstructor(new byte[6]);
            packetNo = 0;

            var protocol = new DynamicProtocol(first);
            protocol.AddRange(
                batches.Select(commandConstructor)
            );

            return protocol.Named("Write Parameter RF");
        }

        /// <summary>
        /// Requests amountSectors sectors one at a time from startSector; for example, start 10 and
        /// amount 3 read sectors 10, 11 and 12. Each sector is ACKed, read as four packets and
        /// followed by the cooldown. Any failure returns its exception, so forwardOutput is reached
        /// only after every sector succeeds.
        /// </summary>
        public Protocol ReadData(VASDataType dataType, int startSector, int amountSectors, Action<ByteArray> forwardOutput)
        {
            return ProtocolBuilders.Execute(async handle =>
            {
                ByteArrayVector result = new ByteArrayVector();
                int offset = 0;
                while (offset < amountSectors)
                {

                    ByteArray cmd = commands.ReadData(dataType, startSector + offset);

                    if ((await ProtocolBuilders.Run(
                        ProtocolBuilders.SendCommandGetACK(cmd, RF_ACK_TIMEOUT),
                        ProtocolBuilders.ForwardOutput(read4Packets(cmd), out var dataOutput),
                        ProtocolBuilders.Wait(RF_NEXT_PAGE_COOLDOWN)
                    ).Execute(handle)).Failed(out var e))
                        return e;

                    result.Add(dataOutput());

                    offset++;
                }

                // The same flattened bytes go to forwardOutput and are also returned as the
                // result.
                ByteArray flat = result.Flatten();
                forwardOutput(flat);
                return result.Flatten();
            }, "ReadData").AsProtocol("Read Data RF");
        }

        /// <summary>
        /// Each packet arrives as a header of cmd.Length + 1 bytes and then a two-byte size field
        /// whose second byte gives the data length. The data follows, checked by a CRC that
        /// includes the command slice cmd.SliceTo(1, 4).
        /// </summary>
        private IProtocolReadAction read4Packets(ByteArray cmd)
        {
            Getter<CRCAlgorithm> headerCRC = () => CRCAlgorithms.IncludeHeader(cmd.SliceTo(1, 4));

            ReadProtocolDelegate getPacket = async handle =>
            {
                var result = await ProtocolBuilders.Run(
                    ProtocolBuilders.ReceiveData(cmd.Length + 1, RF_ACK_TIMEOUT).Named("Receive Packet Header"),
                    ProtocolBuilders.ReceiveData(2).Named("Receive Packet Size").ExtractValue(arr => arr[1], out var size),
                    ProtocolBuilders.ReceiveDataWithCRC(size, RF_PACKET_READ_TIMEOUT, headerCRC).Named("Receive Packet Data").CollectOutput(out var output)
                ).Execute(handle);

                if (result.Failed)
                    return result.Exception;

                return output();
            };

            // Because of the post-increment, the stop condition is false for packet 1, 2 and 3 and
            // true on the fourth check, which gives four packets.
            int packet = 1;
            return ProtocolBuilders.Repeat(
                ProtocolBuilders.Execute(getPacket, $"Read {packet} packet").CollectOutput(out var packets)
            ).Until(() => packet++ >= 4)
            .SetOutput(packets).Named($"Read {4} Packets");
        }

        /// <summary>
        /// Sends the erase frame and waits up to 2000 for its ACK.
        /// </summary>
        public Protocol EreaseFirmware(IDeviceIdentifier device)
        {
            var cmd = commands.EreaseFirmware(device);
            return ProtocolBuilders.Run(
                ProtocolBuilders.SetupCommand(cmd),
                ProtocolBuilders.GetACK(cmd, 2000)
            );
        }

#pragma warning disable 1998
        public Protocol WriteFirmware(DeviceFirmware data, ProgressSink progress)
        {
            // Splits the payload into 512-byte pages, and the last page may be shorter.
            var pagedata = new ByteArray(data.Payload).Batch(512, yieldRemainder: true).ToArray();

            int total = pagedata.Length;
            progress.SetTotal(total, nameof(WriteFirmware));
            return new ProtocolDelegate(async handle =>
            {
                int pageNo = 0;
                while(pageNo < total)
                {
                    // Progress advances before every page after the first and once after the loop;
                    // with three pages that gives increments at pages 1 and 2 plus the final one,
                    // three in all.
                    if (pageNo != 0)
                        progress.Increment();

                    // Pages that are entirely 0xFF are skipped but still counted. Every other page
                    // is sent as an ACKed command carrying the page number in bytes 1–2, then the
                    // CRC-checked page, then a second ACK.
                    if (!pagedata[pageNo].AllFF())
                    {
                        var cmd = commands.WriteFirmware(pageNo);

                        var commandexecution = await 
                            ProtocolBuilders.Run(
                                ProtocolBuilders.SendCommandGetACK(cmd, 5_000),
                                ProtocolBuilders.SendDataWithCRC(pagedata[pageNo]),
                                ProtocolBuilders.GetACK(cmd, 5_000)
                            ).Named($"Sending page {pageNo}").Execute(handle);

                        // A failed page stops the loop and returns that page's exception.
                        if (commandexecution.Failed)
                            return commandexecution.Exception;
                    }

                    pageNo++;
                }

                progress.Increment();

                return true;
            }).AsProtocol("Write RF Firmware");
        }
#pragma warning restore 1998
    }
}
