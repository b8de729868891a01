/*
 * Protocols for the handheld terminal itself, plus the router that hands out protocols for each
 * collar. GetProtocols returns this object for the transceiver and a new HandheldDeviceProtocols
 * for any other identifier, so collar reads go through that class. Commands come from one
 * HHTCommands instance. Each protocol starts with HTTCommand, which sends the command and waits
 * for its echo, and then reads a 5-byte header whose length drives the CRC-checked payload read.
 * Info packets, removal and writing return error protocols.
 */
using System;
using IxdaVel.ErrorHandling;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;

namespace IxdaVel.Communication {
    internal partial class HandheldProtocols : ManyDeviceProtocolCollection, IHasParameterProtocols, IHasProtocols, IControlProtocols, IHasDeviceListProtocol, IHasDeviceManagementProtocols {
        public override ProtocolCollectionBase GetProtocols(HardwareIdentifier deviceID) {
            // Any identifier that is not the transceiver is treated as a collar, and each call
            // builds a new collection from its DeviceID.
            if(deviceID.DeviceType == DRANOVEXDeviceType.HandheldTransceiver)
                return this;
            return new HandheldDeviceProtocols(deviceID.DeviceID);
        }

        /// <summary>
        /// One match is enough: either the CommType is Terminal or the DeviceType is the
        /// transceiver.
        /// </summary>
        public override bool Supports(HardwareIdentifier type) => type.CommType == CommType.Terminal || type.DeviceType == DRANOVEXDeviceType.HandheldTransceiver;

        uint ACKNLOWLEDGE_TIMEOUT = 250;

        private readonly HHTCommands commands = new HHTCommands();

        public ReadProtocol ReadParameter(byte[] RequestedParameters) {
            var (command, response) = commands.ReadParameter(RequestedParameters);
            return HTTCommand(command)
                .Then(
                    SendDataWithCRC((ByteArray)RequestedParameters).Named("Sending Parameter Arguments"),
                    ReceivePacketHeader(response, ACKNLOWLEDGE_TIMEOUT, numBytes:5, out var responseLength),
                    ReceiveDataWithCRC(responseLength, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload").ForwardOutput(out var RESPONSE)
                    )
                .Named("Read Parameter Handheld")
                .SetOutput(RESPONSE);
        }
        public ReadProtocol GetInfoPacket(DRANOVEXDeviceType type) => ReadProtocol.ReturnError(new NotImplementedException("Not Implemented"));
        public ReadProtocol GetDeviceList(DRANOVEXDeviceType type) {
            // The header length counts collars, and each collar takes 5 bytes, so a header length
            // of 3 requests 15 payload bytes. The lambda reads PacketLength only when the step
            // runs, after the header has arrived.
            int bytesPerCollar = 5;
            var (command, response) = commands.GetDeviceList();
            return HTTCommand(command)
                .Then(
                    ReceivePacketHeader(response, ACKNLOWLEDGE_TIMEOUT, 5, out var PacketLength),
                    ReceiveDataWithCRC( () => PacketLength() * bytesPerCollar, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload").ForwardOutput(out var RESPONSE)
                    )
                .Named("Read Collar List Handheld")
                .SetOutput(RESPONSE);
        }

        private Protocol HTTCommand(ByteArray command) {
            Protocol protocol = new Protocol();


            protocol.Add(ProtocolBuilders.SendData(command).Named("Send Command"));
            // This uses GetEchoACK, not the ReceiveACK form that HandheldDeviceProtocols uses.
            protocol.Add(ProtocolBuilders.GetEchoACK(command, ACKNLOWLEDGE_TIMEOUT));

            return protocol.Named("Handheld Command Setup");
        }

        public Protocol AddDevice(IDeviceIdentifier collar) {
            // Adding a collar runs only the command and its echo; no header or payload follows.
            var (command, response) = commands.AddCollar(collar);
            return HTTCommand(command).Named($"Adding Collar {collar.DeviceID}");
        }

        public Protocol RemoveDevice(IDeviceIdentifier collar) => ProtocolBuilders.ErrorProtocol(new NotImplementedException("not implemented"));

        public Protocol WriteParameter(byte[] WriteParameter) => ProtocolBuilders.ErrorProtocol(new NotImplementedException("not implemented"));

        /// <summary>
        /// The interface forms of the members above; the collar ID alone selects the collar.
        /// </summary>
        public ReadProtocol GetDeviceList() => GetDeviceList(DRANOVEXDeviceType.HandheldTransceiver);
        public Protocol AddDevice(uint deviceID, int collarIdentifierField) => AddDevice(new DeviceIdentifier(deviceID, CommType));
        public Protocol RemoveDevice(uint deviceID) => RemoveDevice(new DeviceIdentifier(deviceID, CommType));

        /// <summary>
        /// The terminal is wired, so there is no connect sequence.
        /// </summary>
        public Protocol Connect(HardwareIdentifier identifier) => Protocol.Empty;
    }
}
