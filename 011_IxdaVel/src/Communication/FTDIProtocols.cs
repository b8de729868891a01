/*
 * Builds protocol sequences for commands to FTDI-attached sticks from ProtocolBuilders steps
 * combined with Run. GetInfoPacket picks a payload size by device type and reads that many bytes
 * with a CRC. GetDeviceList sends the collar-list command, reads an ACK header whose length field
 * sets how many payload bytes follow, and collects them as output. Every call returns a newly
 * built protocol, and ACKNLOWLEDGE_TIMEOUT is the shared timeout for the device-list steps.
 */
using System.Reactive.Linq;
using IxdaVel.Communication;
using IxdaVel.Configuration.Commands;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Types;
using NorleRo.Linq;
using IxdaVel.Communication.ErrorHandling;

namespace IxdaVel.Communication
{
    public class FTDIProtocols : ProtocolCollection, IControlProtocols, IHasProtocols, IHasDeviceListProtocol
    {
        FTDICommands commands = new FTDICommands();

        /// <summary>
        /// Payload sizes in bytes for the info packet; RF-stick-class devices and BLE collars reply
        /// with different lengths.
        /// </summary>
        int RFStickInfoPacketSize = 62;
        int BLEStickInfoPacketSize = 68;
        /// <summary>
        /// Init-only, so a caller can change the 500 default only at construction.
        /// </summary>
        public uint ACKNLOWLEDGE_TIMEOUT { get; init; } = 500;
        public override CommType CommType => CommType.FTDI;

        public FTDIProtocols() : base(Array.Empty<IHasProtocols>())
        {
        }

        /// <summary>
        /// The RF stick and DogBone share the 62-byte size, and the BLE collar uses 68.
        /// </summary>
        public ProtocolFramework.ReadProtocol GetInfoPacket(DRANOVEXDeviceType type)
        {
            
            int packetsize = 0;
            switch (type)
            {
                case DRANOVEXDeviceType.SETCollarRFStick:
                    packetsize = RFStickInfoPacketSize;
                    break;
                case DRANOVEXDeviceType.SETBLECollar:
                    packetsize = BLEStickInfoPacketSize;
                    break;
                case DRANOVEXDeviceType.DogBone:
                    packetsize = RFStickInfoPacketSize;
                    break;
                default:
                    break;
                    
            }
            // A size still at zero means no case matched, so an error protocol is returned instead
            // of a read.
            if (packetsize == 0)
            {
                return ReadProtocol.ReturnError(new NotSupportedException($"{type} Does not support Info Packet Command"));

            }
            
            // The payload from ReceiveDataWithCRC is forwarded and set as the protocol's output.
            return ProtocolBuilders.Run(
                ProtocolBuilders.SetupCommand(commands.GetInfoPacket()),
                ProtocolBuilders.ForwardOutput(ProtocolBuilders.ReceiveDataWithCRC(packetsize).Named("Receiving Packet Payload"), out var payload)
                ).Named($"Get InfoPacket {type}")
                .SetOutput(payload);
            
        }
        /// <summary>
        /// Sends only the list command byte and reads no reply; GetDeviceList reads the result.
        /// </summary>
        public Protocol SendDeviceListCommand()
        {
            return ProtocolBuilders.Run(
                ProtocolBuilders.SetupCommand(new CommandArray(7).Set(0,(byte)FTDICommand.GetColList))                
                );
        }
        public ReadProtocol GetDeviceList()
        {
            var cmd = commands.GetCollarList();
            // The length taken from the ACK header feeds straight into the CRC-checked payload
            // read, so the header step must come first.
            return ProtocolBuilders.Run(
                ProtocolBuilders.SetupCommand(cmd,ACKNLOWLEDGE_TIMEOUT),
                ProtocolBuilders.ReceivePacketHeaderACK(cmd, ACKNLOWLEDGE_TIMEOUT, 5,out var length),
                ProtocolBuilders.CollectOutput(ProtocolBuilders.ReceiveDataWithCRC(length,ACKNLOWLEDGE_TIMEOUT), out var response)
            ).Named("Get Device List").SetOutput(response);
        }

        public Protocol Connect(HardwareIdentifier identifier)
        {
            return Protocol.Empty;
        }
    }
}
