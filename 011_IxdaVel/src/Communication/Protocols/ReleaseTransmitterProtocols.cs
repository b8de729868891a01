/*
 * Selects and builds the protocol sequences for release transmitters and VAST bases. GetProtocols
 * returns the bootloader set only for a release transmitter on the VCPB comm type; every other
 * supported device gets the handheld set. The handheld set wraps RTTCommands frames in DID
 * commands, then follows them with echo ACKs or a header-then-payload read. The bootloader set
 * uses RTTBooloaderCommands frames for setup commands, parameter reads, an erase and a paged
 * firmware write. Each protocol is a chain of steps joined with Then and labelled with Named.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxdaVel.ErrorHandling;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;
using Serilog;

namespace IxdaVel.Communication.Protocols
{
    class ReleaseTransmitterProtocols : ManyDeviceProtocolCollection
    {
        /// <summary>
        /// Precondition: deviceID must be a DeviceIdentifier, because the explicit cast throws
        /// InvalidCastException for any other HardwareIdentifier. A VAST base gets the handheld set
        /// whatever its comm type.
        /// </summary>
        public override ProtocolCollectionBase GetProtocols(HardwareIdentifier deviceID)
        {
            if(((DeviceIdentifier)deviceID).DeviceType == DRANOVEXDeviceType.Release_Transmitter)
            {
                if (((DeviceIdentifier)deviceID).CommType == CommType.VCPB) return new _bootloaderProtocols();
                else return new _RTTProtocols();
            }
            else return new _RTTProtocols();
        }

        /// <summary>
        /// Accepts only release transmitters and VAST bases, with the same cast precondition as
        /// GetProtocols.
        /// </summary>
        public override bool Supports(HardwareIdentifier type) =>
            ((DeviceIdentifier)type).DeviceType == DRANOVEXDeviceType.Release_Transmitter ||
            ((DeviceIdentifier)type).DeviceType == DRANOVEXDeviceType.VAST_BASE;


        /// <summary>
        /// Handheld protocols that share one static RTTCommands, which is passed to the base
        /// constructor.
        /// </summary>
        internal class _RTTProtocols : HandheldProtocolsBase, IHasDeviceListProtocol, IHasDeviceManagementProtocols
        {
            public _RTTProtocols() : base(commands)
            {
            }

            /// <summary>
            /// Sends the add-collar frame as a DID command, then waits up to ACKNLOWLEDGE_TIMEOUT
            /// for an echoed ACK whose status is read as a ReleaseTransmitterResponseCode.
            /// </summary>
            public Protocol AddDevice(IDeviceIdentifier collar)
            {
                var (Write, ACK) = commands.AddCollar(collar);
                return DIDCommand(Write).Then(ProtocolBuilders.GetEchoACK<ReleaseTransmitterResponseCode>(ACK, ACKNLOWLEDGE_TIMEOUT)).Named($"Add {collar} to Device List");
            }

            /// <summary>
            /// Same shape as AddDevice, using the remove-collar frame.
            /// </summary>
            public Protocol RemoveDevice(IDeviceIdentifier collar)
            {
                var (Write, ACK) = commands.RemoveCollar(collar);
                return DIDCommand(Write).Then(ProtocolBuilders.GetEchoACK<ReleaseTransmitterResponseCode>(ACK, ACKNLOWLEDGE_TIMEOUT)).Named($"Remove {collar} from Device List");
            }

            /// <summary>
            /// The header step yields PacketLength, and the payload lambda only calls it when that
            /// step runs. The payload size is therefore the collar count times bytesPerCollar: for
            /// example, 3 collars give 18 bytes.
            /// </summary>
            public ReadProtocol GetDeviceList(DRANOVEXDeviceType type)
            {
                const int bytesPerCollar = 6;
                var (CommandData, CommandAnswer) = commands.GetDeviceList(DRANOVEXDeviceType.TEAM_COLLAR);

                return DIDCommand(CommandData)
                    .Then(ProtocolBuilders.ReceivePacketHeader<ReleaseTransmitterResponseCode>(CommandAnswer, ACKNLOWLEDGE_TIMEOUT, 5, out var PacketLength),
                        ProtocolBuilders.ForwardOutput(
                            ProtocolBuilders.ReceiveDataWithCRC(() => PacketLength() * bytesPerCollar, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"), 
                            out var Response))
                    .SetOutput(Response).Named("Read Device List");
            }

            /// <summary>
            /// The interface forms of the members above; the transmitter keeps team collars, as
            /// the device list request says.
            /// </summary>
            public ReadProtocol GetDeviceList() => GetDeviceList(DRANOVEXDeviceType.TEAM_COLLAR);
            public Protocol AddDevice(uint deviceID, int collarIdentifierField) => AddDevice(new DeviceIdentifier(deviceID, DRANOVEXDeviceType.TEAM_COLLAR, CommType));
            public Protocol RemoveDevice(uint deviceID) => RemoveDevice(new DeviceIdentifier(deviceID, DRANOVEXDeviceType.TEAM_COLLAR, CommType));

            /// <summary>
            /// Static, so every instance and the base(commands) call in the constructor use the
            /// same command builder.
            /// </summary>
            static RTTCommands commands = new RTTCommands();
        }


        /// <summary>
        /// Protocols for a release transmitter reached over VCPB. Parameter reads, firmware erase
        /// and firmware write are built as sequences, while parameter writes only return an error.
        /// </summary>
        internal class _bootloaderProtocols : ProtocolCollectionBase, IHasParameterProtocols, IHasFirmwareProtocols
        {
            /// <summary>
            /// Reports VCPB, the comm type for which GetProtocols chooses this set.
            /// </summary>
            public override CommType CommType => CommType.VCPB;

            /// <summary>
            /// Sets up the read frame, sends the requested parameter IDs with a CRC, then reads a
            /// header whose length gives the payload size. That many bytes are then received with a
            /// CRC and become the protocol's output.
            /// </summary>
            public ReadProtocol ReadParameter(byte[] RequestedParameters)
            {

                var Command = commands.ReadParameter(RequestedParameters);

                return ProtocolBuilders.SetupCommand(Command)
                    .Then(ProtocolBuilders.SendDataWithCRC(RequestedParameters).Named("Sending Parameter Arguments"), 
                        ProtocolBuilders.ReceivePacketHeader(Command, ACKNLOWLEDGE_TIMEOUT, 1, 4, out var PacketLength),
                        ProtocolBuilders.ForwardOutput(ProtocolBuilders.ReceiveDataWithCRC(PacketLength, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"), out var Response))
                    .SetOutput(Response).Named("Read Config RTT Bootloader");

            }

            /// <summary>
            /// Returns an error protocol that carries NotSupportedException, so a caller gets a
            /// failure instead of a write.
            /// </summary>
            public Protocol WriteParameter(byte[] WriteParameter) => ProtocolBuilders.ErrorProtocol(new NotSupportedException("Release Transmitter can not write Configuration when in booloader"));

            /// <summary>
            /// Logs the erase, then waits up to FIRMWARE_EREASE_TIMEOUT for the echoed ACK of the
            /// erase frame.
            /// </summary>
            public Protocol EreaseFirmware()
            {
                var Command = commands.EreaseFirmware();
                return ProtocolBuilders.SetupCommand(Command)
                    .Then(ProtocolBuilders.Do(() => Log.Information("Ereasing Firmware of Device")),
                    ProtocolBuilders.GetEchoACK(Command, FIRMWARE_EREASE_TIMEOUT).Named("Wait for result")).Named("Ereasing Firmware");
            }

            /// <summary>
            /// Interface overload that delegates to the parameterless erase.
            /// </summary>
            public Protocol EreaseFirmware(IDeviceIdentifier device) => EreaseFirmware();

            /// <summary>
            /// As the terminal bootloader: the write command with the image CRC, then 4096-byte
            /// pages, each with its header ACK, its data with CRC and a data ACK, then the final ACK.
            /// </summary>
            public Protocol WriteFirmware(DeviceFirmware data, ProgressSink progress)
            {
                // The CRC of the whole image travels in the write command, before any page is
                // sent.
                var command = commands.WriteFirmware(data.CRC);
                // Splits the payload into 4096-byte pages and keeps a short last page: 10000 bytes
                // give pages of 4096, 4096 and 1808.
                var packets = new ByteArray(data.Payload).Batch(PAGE_SIZE, yieldRemainder: true).ToArray();

                // The progress total is set when the protocol is built, not when it runs.
                progress.SetTotal(packets.Length, "WriteFirmware");
                return ProtocolBuilders.SetupCommand(command, 0)
                    .Then(ProtocolBuilders.Execute(updateLoop(packets, progress), "WriteFirmware").Named("Sending Firmware Data"),
                        ProtocolBuilders.Do(() => progress.Notify("Device is writing Firmware")),
                        ProtocolBuilders.GetACK(command, FIRMWARE_WRITE_TIMEOUT).Named("Wait for result"))
                    .Named("Write Firmware RTT Bootloader");
            }

            /// <summary>
            /// Returns a delegate that runs each page's three steps in order against the handle. It
            /// stops at the first failed page and returns that page's exception; if no page fails,
            /// it returns true.
            /// </summary>
            private ProtocolDelegate updateLoop(ByteArray[] packets, ProgressSink progress)
            {
                return async (handle) =>
                {
                    for (int pageno = 0; pageno < packets.Length; pageno++)
                    {
                        // The header carries the zero-based page number and the last index,
                        // packets.Length - 1. For 3 pages the headers are (0,2), (1,2) and (2,2).
                        var cmd = commands.FWPageHeader(pageno, packets.Length - 1);
                        Failable page = await new IProtocolAction[] {
                            ProtocolBuilders.SendCommandGetACK(cmd, ACKNLOWLEDGE_TIMEOUT),
                            ProtocolBuilders.SendDataWithCRC(packets[pageno]),
                            ProtocolBuilders.GetACK(cmd, ACKNLOWLEDGE_TIMEOUT)
                        }.Run().Execute(handle);

                        // Progress is incremented only after a page's closing ACK, so it counts
                        // pages that completed all three steps.
                        if (page.Failed) return page.Exception;
                        progress.Increment();
                    }
                    return true;
                };
            }

            /// <summary>
            /// Page size used to split the image; each page gets its own header, data CRC and ACKs.
            /// </summary>
            private int PAGE_SIZE = 4096;


            /// <summary>
            /// Used as the wait limit for the erase echo; FIRMWARE_WRITE_TIMEOUT bounds the final
            /// write ACK.
            /// </summary>
            private uint FIRMWARE_EREASE_TIMEOUT = 5000;
            private uint FIRMWARE_WRITE_TIMEOUT = 5000;

            /// <summary>
            /// A per-instance bootloader frame builder, unlike the static RTTCommands of the
            /// handheld set.
            /// </summary>
            RTTBooloaderCommands commands = new RTTBooloaderCommands();
        }
    }
}
