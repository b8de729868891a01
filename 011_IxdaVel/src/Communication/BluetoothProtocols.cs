/*
 * Builds the Bluetooth (BLE) protocol sequences for listing devices, reading and writing
 * parameters and schedules, reading stored data and connecting. Each method takes a command from
 * the shared static command array and chains steps with Run: send the command, wait for an
 * acknowledgement, then move the payload. A size or length read by one step is handed as a
 * deferred value to the receive step after it. Parameter reads and writes go through the RF
 * protocol object, and connecting goes through the static connection protocols.
 */
using IxdaVel.Driver;
using IxdaVel.Configuration.Commands;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Logging;
using SelreTra;
using NorleRo.CleanUp;
using NorleRo.Linq;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;
using NorleRo.Types;
using IxdaVel.API;

namespace IxdaVel.Communication;


public class BluetoothProtocols : ProtocolCollection, IControlProtocols, IHasDeviceListProtocol, IHasParameterProtocols, IHasDataProtocols, IHasScheduleProtocols
{
    static BluetoothCommandArray commands = new BluetoothCommandArray();
    /// <summary>
    /// Timeout in milliseconds for schedule reads and writes, settable only at initialization;
    /// device list and data reads use the static 1500 ms value instead.
    /// </summary>
    public uint ACKNLOWLEDGE_TIMEOUT { get; init; } = 500;
    static uint PCK_ACK_TIMOUT = 1500;
    

    public static BLEConnectProtocols Connection { get; } = new BLEConnectProtocols();
    public static BluetoothFirmwareUpdate Firmware { get; } = new BluetoothFirmwareUpdate();

    public override CommType CommType => CommType.BLE;


    RFProtcols rfProtocols = new RFProtcols();


    public BluetoothProtocols() : base() { }
    

    #region Device Discovery/Listing

    public ReadProtocol GetInfoPacket(DRANOVEXDeviceType type)
    {        
        return new ReadProtocol(() => new ByteArray());
    }

    public ReadProtocol GetDeviceList()
    {
        var cmd = commands.GetCollarList;
        // The header ACK yields the payload size, which the next step reads only when it runs, so
        // the CRC-checked receive must follow it.
        return Run(
                        SetupCommand(cmd),
                        ReceivePacketHeaderACK(cmd, PCK_ACK_TIMOUT, 5, out var recieveSize),
                        ProtocolBuilders.ForwardOutput(ReceiveDataWithCRC(recieveSize, PCK_ACK_TIMOUT), out var output)
                       ).SetOutput(output).Named("Read DeviceList");
    }

    #endregion

    #region Device Configuration
    public ReadProtocol ReadParameter(byte[] RequestedParameters)
    {
        var cmd = commands.ReadParameter(RequestedParameters);

        // The BLE-specific command is built here, but the read itself runs through the RF protocol
        // object.
        return rfProtocols.ReadParameter(cmd, RequestedParameters).Named("Read Parameter BLE");
    }


    public Protocol WriteParameter(byte[] WriteParameter)
    {
        return rfProtocols.WriteParameter(WriteParameter).Named("Write Parameter BLE");
    }

    #endregion

    #region Device Schedule
    public ReadProtocol ReadSchedule(VASScheduleType type, bool isUser)
    {
        var cmd = commands.ReadSchedule(type, isUser);

        // Same header-then-payload pattern as the device list, but with the shorter instance
        // timeout.
        return Run(
                SetupCommand(cmd),
                ReceivePacketHeaderACK(cmd, ACKNLOWLEDGE_TIMEOUT, 3, out var scheduleLength),
                ProtocolBuilders.ForwardOutput(ReceiveDataWithCRC(scheduleLength, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"), out var schedule)
               ).Named($"Read {type} Schedule BLE")
                .SetOutput(schedule);
    }


    public Protocol WriteSchedule(ByteArray schedule, VASScheduleType type, bool isUser)
    {
        var cmd = commands.WriteSchedule((byte[])schedule, type, isUser);

        // The echo is awaited after the payload has been sent, so it confirms the whole write
        // rather than just the command.
        return Run(
                SetupCommand(cmd),
                schedule.SendDataWithCRC().Named("Sending Schedule payload"),
                GetEchoACK(cmd, ACKNLOWLEDGE_TIMEOUT)
               ).Named("Write Schedule BLE");
    }

    #endregion

    #region Device Data
    const int MAX_SECTORS = 32;
    const int SECTOR_SIZE = 1056;
    public Protocol ReadData(VASDataType dataType, int startSector, int amountPackets, Action<ByteArray> forwardOutput)
    {
        var cmd = commands.ReadData(dataType, startSector, amountPackets);

        // Reads a 2-byte length, then that many payload bytes with five times the packet timeout
        // (1500 × 5 = 7500 ms). The payload goes to forwardOutput instead of being returned, and a
        // final ACK closes the exchange.
        return Run(
                        SetupCommand(cmd),
                        GetEchoACK(cmd, PCK_ACK_TIMOUT).Named("Get ACK"),
                        ReceiveData(2).Named("Read Packet Length").ExtractValue(arr => FromByteArrayDeserializers.ToInt(arr), out var length),
                        ReceiveData(length, PCK_ACK_TIMOUT * 5).Named("Receive Payload").ForwardOutput(forwardOutput),
                        GetACK(cmd, PCK_ACK_TIMOUT).Named("Get ACK")
                      ).Named("Read Data BLE");
    }
    #endregion

    #region BLE Connection

    
    public Protocol Connect(HardwareIdentifier identifier)
    {
        return Connection.Connect(identifier);
    }
    #endregion


}
