/*
 * Builds the USB protocol set, turning device operations into Protocol pipelines made of command
 * setup, CRC-checked transfers and ACK waits. USBProtocols exposes one USBDefaults and one
 * USBFirmware instance; both derive from Settings, which gives them the shared acknowledge
 * timeout, the sector size and one static USBCommands encoder. Parameter and schedule reads take
 * the payload length from a packet header step, and parameter and schedule writes send the payload
 * with CRC, then wait for an echo ACK. Firmware uploads cut the image into pages up front and send
 * them one by one, stopping at the first failed page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxdaVel.Communication.Protocols;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    [Communication(CommType.USB)]
    public class USBProtocols : ProtocolCollection
    {
        public override CommType CommType => CommType.USB;
        /// <summary>
        /// The collection is built with no protocols of its own; these two instances supply the
        /// parameter, data, schedule, command and firmware protocols.
        /// </summary>
        public override IHasProtocols[] AdditionalProtocols { get; } = [new USBDefaults(), new USBFirmware()];
        public USBProtocols() : base([])
        {
        }

        /// <summary>
        /// Shared base that gives both protocol classes the same timeout, sector size and command
        /// encoder; it is itself a ProtocolCollection with no protocols.
        /// </summary>
        public class Settings : ProtocolCollection
        {
            /// <summary>
            /// Default wait for every ACK step here that takes a timeout, in the same unit as the
            /// literal 3000 given to GetACK; init lets a derived instance change it.
            /// </summary>
            protected uint ACKNLOWLEDGE_TIMEOUT { get; init; } = 2000;

            public override CommType CommType => CommType.USB;

            public Settings() : base([])
            {
            }

            protected static int SECTOR_SIZE = 512;
            protected static readonly USBCommands commands = new();
        }

        public sealed class USBDefaults : Settings, IHasParameterProtocols, IHasDataProtocols, IHasScheduleProtocols, IHasDeviceCommands
        {
            public static ReadProtocol ReadMortalityData()
            {
                var cmd = commands.ReadData(VASDataType.Mortality, 0, 0);
                // A fixed 4096-byte CRC-checked receive follows the setup, and ForwardOutput
                // captures the payload as the protocol output. Being static, the method reads only
                // the static command encoder.
                return ProtocolBuilders.Run(
                    ProtocolBuilders.SetupCommand(cmd, 0),
                    ProtocolBuilders.ForwardOutput(ProtocolBuilders.ReceiveDataWithCRC(4096).Named("Receiving Payload"), out var output)
                ).SetOutput(output).Named("Read Morality Data USB");
            }

            public Protocol ReadData(VASDataType dataType, int startSector, int amountSectors, Action<ByteArray> forwardOutput)
            {
                var cmd = commands.ReadData(dataType, startSector, amountSectors);
                // Receives SECTOR_SIZE times amountSectors bytes without a CRC step, e.g. 3
                // sectors give 1536 bytes, and passes them to the caller's callback instead of
                // setting a protocol output.
                return ProtocolBuilders.Run(
                    ProtocolBuilders.SetupCommand(cmd, 0),
                    ProtocolBuilders.ForwardOutput(ProtocolBuilders.ReceiveData(SECTOR_SIZE * amountSectors).Named("Receiving Payload"), forwardOutput)
                ).Named("Read Data USB");
            }

            public ReadProtocol ReadParameter(byte[] RequestedParameters)
            {
                var cmd = commands.ReadParameter(RequestedParameters);
                return ReadParameter(cmd, RequestedParameters);
            }

            public ReadProtocol ReadSchedule(VASScheduleType type, bool isUser)
            {
                // The command byte ReadConfig plus a config type chosen from the schedule type and
                // user flag, cast through ByteField to a command array.
                var cmd = (CommandArray)(ByteField)new USBCommandsB.Config.ReadSchedule()
                {
                    command = (byte)USBCommand.ReadConfig,
                    configType = USBCommandsB.GetConfigType(type, isUser)
                };
                // The header ACK step yields the length that sizes the CRC receive after it, so
                // these steps must keep this order.
                return ProtocolBuilders.Run(
                    ProtocolBuilders.SetupCommand((ByteArray)cmd, 0),
                    ProtocolBuilders.ReceivePacketHeaderACK((ByteArray)cmd, ACKNLOWLEDGE_TIMEOUT, 3, out var length),
                    ProtocolBuilders.ForwardOutput(ProtocolBuilders.ReceiveDataWithCRC(length, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"), out var output)
                ).Named($"Read {type} Schedule USB").SetOutput(output);
            }

            public Protocol WriteSchedule(ByteArray schedule, VASScheduleType type, bool isUser)
            {
                var cmd = commands.WriteSchedule((byte[])schedule, type, isUser);
                // Setup, then the payload with CRC, then an echo ACK of the same command within
                // the acknowledge timeout; no output is set.
                return ProtocolBuilders.Run(
                    ProtocolBuilders.SetupCommand(cmd, 0),
                    ProtocolBuilders.SendDataWithCRC(schedule).Named("Sending Schedule payload"),
                    ProtocolBuilders.GetEchoACK(cmd, ACKNLOWLEDGE_TIMEOUT)
                ).Named("Write Schedule USB");
            }

            internal ReadProtocol ReadParameter(ByteArray cmd, byte[] RequestedParameters)
            {
                // The requested parameter bytes are sent with CRC after the setup, then the header
                // ACK supplies the length of the CRC-checked reply, which becomes the output.
                return ProtocolBuilders.Run(
                    ProtocolBuilders.SetupCommand(cmd, 0),
                    ProtocolBuilders.SendDataWithCRC((ByteArray)RequestedParameters).Named("Sending Parameter Arguments"),
                    ProtocolBuilders.ReceivePacketHeaderACK(cmd, ACKNLOWLEDGE_TIMEOUT, 3, out var length),
                    ProtocolBuilders.ForwardOutput(ProtocolBuilders.ReceiveDataWithCRC(length, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"), out var output)
                ).Named("Read Parameter USB").SetOutput(output);
            }

            public Protocol WriteParameter(byte[] WriteParameter)
            {
                var cmd = commands.WriteParameter(WriteParameter);
                return ProtocolBuilders.Run(
                    ProtocolBuilders.SetupCommand(cmd, 0),
                    ProtocolBuilders.SendDataWithCRC((ByteArray)WriteParameter).Named("Sending Parameter Arguments"),
                    ProtocolBuilders.GetEchoACK(cmd, ACKNLOWLEDGE_TIMEOUT)
                ).Named("Write Parameter USB");
            }

            public Protocol DeviceCommand(ByteArray command, uint Timeout = 0)
            {
                // Zero selects the default acknowledge timeout, so passing 0 or 2000 builds the
                // same protocol.
                if (Timeout == 0)
                    Timeout = ACKNLOWLEDGE_TIMEOUT;
                return ProtocolBuilders.SendCommandGetACK(command, Timeout).AsProtocol("USB Device Command");
            }

            public Protocol DeviceCommand(ByteArray cmd, out IStream<DeviceCommandStep> delay)
            {
                // A new stream is handed out, and the command runs as DeviceCommand with the
                // default timeout.
                delay = new Stream<DeviceCommandStep>();
                return DeviceCommand(cmd, 0);
            }
        }

        public sealed class USBFirmware : Settings, IHasFirmwareProtocols
        {
            public Protocol EreaseFirmware(IDeviceIdentifier device)
            {
                return EreaseFirmware();

                // Erase waits for up to two ACKs of 3000 ms each; the second is only awaited when
                // the first succeeds, and the result is that of the last ACK awaited.
                Protocol EreaseFirmware()
                {
                    uint EreaseFirmwareTimeout = 3000;
                    var cmd = commands.EreaseFirmware();
                    return ProtocolBuilders.Then(
                        ProtocolBuilders.SendData(cmd),
                        ProtocolBuilders.WithHandle(async handle =>
                        {
                            var firstAck = await ProtocolBuilders.GetACK(cmd, EreaseFirmwareTimeout).Execute(handle);
                            if (!firstAck.Success)
                                return firstAck;
                            return await ProtocolBuilders.GetACK(cmd, EreaseFirmwareTimeout).Execute(handle);
                        }
                        ).Named("Waiting FW Erased ACK")
                    ).AsProtocol("Erease Firmware USB");
                }
            }

            public Protocol WriteFirmware(DeviceFirmware data, ProgressSink progress)
            {
                // The init command and its ACK come first in the run, ahead of the page loop.
                var cmd = commands.InitFirmwareWrite();
                return ProtocolBuilders.Run(
                    ProtocolBuilders.SendCommandGetACK(cmd, ACKNLOWLEDGE_TIMEOUT),
                    writeFirmwareLoop(data, progress)
                    ).AsProtocol("Write Firmware USB");
            }

            public IProtocolAction writeFirmwareLoop(DeviceFirmware data, ProgressSink progress)
            {
                int pageSize = 512;

                // Pages are cut and the progress total is set when the protocol is built, not when
                // it runs. With yieldRemainder the last page may be shorter, e.g. 1300 bytes give
                // pages of 512, 512 and 276 and a total of 3.
                ByteArray[] batches = new ByteArray((byte[])data.Payload).Batch(pageSize, yieldRemainder: true).ToArray();

                progress.SetTotal(batches.Length, nameof(writeFirmwareLoop));

                return ProtocolBuilders.Execute(uploadPages, "Write Firmware Loop");
                async Task<Failable> uploadPages(ICommHandle handle)
                {
                    short pageNo = 0;
                    while (pageNo < batches.Length)
                    {
                        var cmd = commands.WriteFirmwarePage(pageNo);
                        // Each frame is the page command followed by the page bytes and is sent
                        // with one CRC; the ACK is matched against the command alone, waiting up
                        // to 3000.
                        var pageData = cmd.Concat(batches[pageNo]);

                        var done = await ProtocolBuilders.Run(
                            ProtocolBuilders.SendDataWithCRC(pageData),
                            ProtocolBuilders.GetACK(cmd, 3000)
                        ).Named("Upload Page Data").Execute(handle);

                        // A failed page returns its exception at once, so later pages are not sent
                        // and progress counts only acknowledged pages.
                        if (done.Failed)
                            return done.Exception;
                        progress.Increment();
                        pageNo++;
                    }
                    return true;
                }
            }

            /// <summary>
            /// Sends the BLE firmware through the collar's config write, page by page: each page
            /// command is acknowledged, the page goes with CRC, then a second ACK. Progress counts
            /// the pages; the first page not acknowledged stops the upload.
            /// </summary>
            public Protocol UploadBLEFirmware(ByteArray binaryFile, int pageSize, ProgressSink progress)
            {
                // As in writeFirmwareLoop, pages and the total are fixed at build time; e.g. 600
                // bytes with pageSize 256 give pages of 256, 256 and 88.
                ByteArray[] pages = binaryFile.Batch(pageSize, yieldRemainder: true).ToArray();
                progress.SetTotal(pages.Length, nameof(UploadBLEFirmware));

                return ProtocolBuilders.Execute(new ProtocolDelegate(async handle =>
                {
                    for (var pageNo = 0; pageNo < pages.Length; pageNo++)
                    {
                        // The command carries both the page index and the total page count.
                        var cmd = commands.WriteBLEFirware(pageNo, pages.Length);
                        var done = await ProtocolBuilders.Run(
                            ProtocolBuilders.SendCommandGetACK(cmd, ACKNLOWLEDGE_TIMEOUT),
                            ProtocolBuilders.SendDataWithCRC(pages[pageNo]),
                            ProtocolBuilders.GetACK(cmd, 3000)
                        ).Named($"Upload BLE Page {pageNo}").Execute(handle);
                        if (done.Failed)
                            return done.Exception;
                        progress.Increment();
                    }
                    return true;
                }), "Upload BLE Firmware").AsProtocol("Upload BLE Firmware USB");
            }

            private record fwPage(ByteArray Data, ByteArray Command, short pageno);
        }
    }
}
