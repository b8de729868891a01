/*
 * Builds the command sequences a handheld terminal's firmware understands: reading and writing
 * parameters, adding, removing and listing devices, and moving collar data in and out. Each
 * operation starts with DIDCommand, which sends the command and checks its echo, then chains
 * further sends and receives with Then. Received bytes are exposed through Getter outputs filled
 * by ForwardOutput. Where a payload's size is only known at run time, the header ACK fills an out
 * getter that the later payload receive reads. Collar data moves in 512-byte sectors, at most 64
 * sectors (32 KB) per command, so larger transfers are split into several commands.
 */
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;
using System.Reactive.Linq;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;
using static IxdaVel.ProtocolFramework.ReadProtocol;
using static IxdaVel.ProtocolFramework.ResponseChecks;
using static NorleRo.Classes.FailableExtensions;

namespace IxdaVel.Communication.Protocols;

public class TerminalFirmwareProtocol : TerminalProtocol
{
  protected TerminalCommands.Firmware commands = new();

  /// <summary>
  /// One collar-data command carries at most this many bytes, which is 64 sectors of InfoSize
  /// bytes.
  /// </summary>
  private const int _32KBlock = 32 * 1024;

  /// <summary>
  /// Mortality data is always sent and read as this fixed size, which is 8 sectors of 512 bytes.
  /// </summary>
  private const int _4KBlock = 4 * 1024;

  public class Parameter : TerminalFirmwareProtocol, IHasParameterProtocols
  {
    /// <summary>
    /// Sends a config-read command whose length field is the number of requested parameter bytes,
    /// then sends those bytes with a CRC. The header ACK reports the payload length, and the
    /// payload read with a CRC becomes the protocol's output.
    /// </summary>
    public virtual ReadProtocol ReadParameter(byte[] RequestedParameters)
    {
      CommandArray cmd_str = new TerminalCommandsB.Parameter()
      {
        host_command = (byte)TerminalCommandsB.HostCommands.ReadConfig,
        length = (short)RequestedParameters.Length
      };

      // Payload length
      Getter<int> PacketLength;
      Getter<ByteArray> PacketPayload;

      // The PacketLength getter is passed to ReceiveDataWithCRC, not its value, so the length is
      // read only after the header ACK has filled it in; the receive steps must stay in this
      // order.
      return
        DIDCommand(cmd_str)
        .Then(
          SendDataWithCRC(RequestedParameters).Named("Sending Parameter Arguments"),
          ReceivePacketHeaderACK(cmd_str, ACKNLOWLEDGE_TIMEOUT, 5, out PacketLength),
          ProtocolBuilders.ForwardOutput(
            ReceiveDataWithCRC(PacketLength, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"),
            out PacketPayload
          )
        )
        .Named("Read Parameter")
        .SetOutput(PacketPayload);
    }

    /// <summary>
    /// Returns no data; it succeeds only if the final DID acknowledgement echoes the config-write
    /// command.
    /// </summary>
    public virtual Protocol WriteParameter(byte[] WriteParameter)
    {
      CommandArray cmd_str = new TerminalCommandsB.Parameter()
      {
        host_command = (byte)TerminalCommandsB.HostCommands.WriteConfig,
        length = (short)WriteParameter.Length
      };

      return
        DIDCommand(cmd_str)
        .Then(
          SendDataWithCRC(WriteParameter).Named("Sending Parameter Arguments"),
          GetDIDAck(cmd_str, ACKNLOWLEDGE_TIMEOUT)
        )
        .Named("Write Parameter");
    }
  }

  public class Devices : TerminalFirmwareProtocol, IHasDeviceListProtocol, IHasDeviceManagementProtocols
  {
    /// <summary>
    /// Longer than the default acknowledge timeout of 2000, and used for both adding and removing
    /// devices.
    /// </summary>
    private const uint DEVICE_WRITE_TIMEOUT = 5000;

    /// <summary>
    /// collar_type is 0 when CollarIdentifierField is 0 and 1 for any other value, so 7 also gives
    /// 1.
    /// </summary>
    public Protocol AddDevice(uint deviceID, int CollarIdentifierField)
    {
      CommandArray Command = new TerminalCommandsB.DeviceManagement
      {
        collar_id = (int)deviceID,
        host_command = (byte)TerminalCommandsB.HostCommands.AddCollar,
        collar_type = (byte)(CollarIdentifierField == 0 ? 0 : 1),
      };

      return
        DIDCommand(Command)
        .Then(GetDIDAck(Command, timeout: DEVICE_WRITE_TIMEOUT))
        .Named($"Add {deviceID} to Device List");
    }

    public Protocol RemoveDevice(uint deviceID)
    {
      CommandArray Command = new TerminalCommandsB.DeviceManagement
      {
        collar_id = (int)deviceID,
        host_command = (byte)TerminalCommandsB.HostCommands.RemoveCollar
      };

      return
        DIDCommand(Command)
        .Then(GetDIDAck(Command, timeout: DEVICE_WRITE_TIMEOUT))
        .Named($"Remove {deviceID} from Device List");
    }

    /// <summary>
    /// The header ACK gives the number of entries, and the payload is that count times 5 bytes. For
    /// example, 3 collars means 15 bytes are read. The lambda defers the multiplication until the
    /// header has arrived.
    /// </summary>
    public virtual ReadProtocol GetDeviceList()
    {
      ByteArray Command = commands.GetDeviceList(null);

      int bytesPerCollar = 5;

      Getter<int> PacketLength;
      Getter<ByteArray> PacketPayload;

      return DIDCommand(Command)
            .Then(ReceivePacketHeaderACK(Command, ACKNLOWLEDGE_TIMEOUT, 5, out PacketLength),
              ProtocolBuilders.ForwardOutput(ReceiveDataWithCRC(() => PacketLength() * bytesPerCollar, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"), out PacketPayload)
            )
            .Named("Read Device List")
            .SetOutput(PacketPayload);
    }

    /// <summary>
    /// Asks for the list filtered to the RemoteTrainer type and expects 6 bytes per entry, so 3
    /// entries means 18 bytes.
    /// </summary>
    public class RT : Devices
    {
      public override ReadProtocol GetDeviceList()
      {
        DRANOVEXDeviceType type = DRANOVEXDeviceType.RemoteTrainer;

        ByteArray Command = commands.GetDeviceList(type);

        int bytesPerCollar = 6;

        Getter<int> PacketLength;
        Getter<ByteArray> PacketPayload;


        return DIDCommand(Command)
              .Then(ReceivePacketHeaderACK(Command, ACKNLOWLEDGE_TIMEOUT, 5, out PacketLength),
                ProtocolBuilders.ForwardOutput(ReceiveDataWithCRC(() => PacketLength() * bytesPerCollar, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"), out PacketPayload)
              )
              .Named("Read Device List")
              .SetOutput(PacketPayload);
      }
    }
  }

  public class Collars : TerminalFirmwareProtocol
  {

    private const int InfoSize = 512;

    /// <summary>
    /// Mortality data goes through WriteMortalityData. Other data is split into 32 KB batches, and
    /// each batch is sent as its own command. start_sector is the running sector count and
    /// sector_count is the batch length divided by 512, rounded down. A full 64-sector batch
    /// written at sector 0 makes the next one start at sector 64.
    /// </summary>
    public Protocol WriteCollarData(uint CollarID, VASDataType type, byte flag, ByteArray Data)
    {
      if (type == VASDataType.Mortality)
        return WriteMortalityData(CollarID, flag, Data);

      IEnumerable<ByteArray> blocks = Data.Batch(_32KBlock, false, true);

      return
      ((ProtocolDelegate)(async handle =>
      {
        int pageNo = 0;
        foreach (ByteArray block in blocks)
        {
          int amount = block.Length / InfoSize;

          CommandArray Command = new TerminalCommandsB.CollarTransfer
          {
            host_command = Collars.Command.WRITE_COLLAR_DATA,
            collar_id = (int)CollarID,
            data_type = (byte)type,
            start_sector = pageNo,
            sector_count = (byte)amount,
            collar_type = flag,
          };

          Failable result =
            await DIDCommand(Command)
                  .Then(SendDataWithCRC(block), GetDIDAck(Command, ACKNLOWLEDGE_TIMEOUT))
                  .Named($"{pageNo} - {pageNo + amount} block")
                  .Execute(handle);

          // Stops at the first failed block; later blocks are not sent, and the failure's
          // exception becomes the result.
          if (result.Failed)
            return result.Exception;

          // After each block it tries to read 2 more bytes. If they arrive, a further 32 KB read
          // drains the line and its result is ignored. If they don't, that failure is ignored and
          // the loop goes on.
          if (await ReceiveData(2).Named("Old Firmware bug check").Execute(handle))
            await ReceiveData(_32KBlock).Named("Flushing 32 Kbyte").Execute(handle);

          pageNo += amount;
        }

        return true;
      })).AsProtocol($"Write stored {type} data ({CollarID})");
    }

    /// <summary>
    /// Pads the data with 0xFF bytes up to 4 KB and writes it as 8 sectors from sector 0 in a
    /// single command.
    /// </summary>
    public Protocol WriteMortalityData(uint CollarID, byte flag, ByteArray Data)
    {
      ByteList raw = Data.Edit().Pad(_4KBlock, 0xFF);

      CommandArray Command = new TerminalCommandsB.CollarTransfer
      {
        host_command = Collars.Command.WRITE_COLLAR_DATA,
        collar_id = (int)CollarID,
        data_type = (byte)VASDataType.Mortality,
        start_sector = 0,
        sector_count = 8,
        collar_type = flag,
      };

      return
        DIDCommand(Command)
        .Then(SendDataWithCRC(raw), GetDIDAck(Command, ACKNLOWLEDGE_TIMEOUT))
        .Named("Write Moratlity data");
    }

    public ReadProtocol ReadCollarData(uint CollarID, VASDataType type, int pageCount)
      => ReadCollarData(CollarID, type, 0, pageCount);

    public ReadProtocol ReadCollarData(uint CollarID, VASDataType type, int start, int pageCount)
    {
      // More than 64 sectors is more than one 32 KB transfer carries, so the read is split.
      if (pageCount > 64)
        return readIn32KBlocks(CollarID, start, pageCount, type);

      return readSingleBlock(CollarID, start, pageCount, type);
    }

    /// <summary>
    /// Expects amount times 512 bytes, so 10 sectors gives 5120 bytes. For mortality data, start
    /// and count are sent as 0 and a fixed 4 KB is read instead. The DID acknowledgement must come
    /// before the CRC-checked payload.
    /// </summary>
    private ReadProtocol readSingleBlock(uint CollarID, int start, int amount, VASDataType type)
    {
      int payload_length = amount * InfoSize;

      if (type == VASDataType.Mortality)
      {
        start = 0; amount = 0; payload_length = _4KBlock;
      }

      CommandArray Command = new TerminalCommandsB.CollarTransfer
      {
        host_command = Collars.Command.READ_COLLAR_DATA,
        collar_id = (int)CollarID,
        data_type = (byte)type,
        start_sector = start,
        sector_count = (byte)amount,
        collar_type = 0,
      };

      Getter<ByteArray> PacketPayload;

      return DIDCommand(Command)
            .Then(
              GetDIDAck(Command, ACKNLOWLEDGE_TIMEOUT),
              ProtocolBuilders.ForwardOutput(ReceiveDataWithCRC(payload_length, ACKNLOWLEDGE_TIMEOUT).Named("Receiving Payload"), out PacketPayload)
            )
            .SetOutput(PacketPayload);
    }

    private ReadProtocol readIn32KBlocks(uint CollarID, int start, int amount, VASDataType type)
    {
      // Each sub-read adds its output here in execution order. The method group v.Flatten is
      // passed to the ReadProtocol as its output source.
      ByteArrayVector v = new();
      ReadProtocol protocol = new(v.Flatten);

      // With 150 pages from sector 0 this gives two 64-sector reads starting at sectors 0 and 64,
      // and then one 22-sector read starting at 128. The outputs are joined in that order.
      int full32kBlocks = amount / 64;
      int rest = amount % 64;

      for (int i = 0; i < full32kBlocks; i++)
      {
        IProtocolAction action = ProtocolBuilders.ForwardOutput(
          readSingleBlock(CollarID, start, 64, type),
          v.Add)
          .Named("Read Packet");

        protocol.Add(action);

        start += 64;
      }

      // Skipped when amount is an exact multiple of 64, so 128 pages gives only two reads.
      if (rest != 0)
      {
        IProtocolAction action = ProtocolBuilders.ForwardOutput(
          readSingleBlock(CollarID, start, rest, type),
          v.Add)
          .Named("Read Packet");

        protocol.Add(action);
      }

      return protocol.Named($"Read {CollarID} {type} data");
    }

    /// <summary>
    /// Builds an 11-byte command with the command code in byte 0 and the collar ID in bytes 1 to 4.
    /// Because it is not 12 bytes long, DIDCommand appends the DID as a twelfth byte.
    /// </summary>
    private ByteArray CollarInfo(uint CollarID)
    {
      return
        new CommandArray(11)
        .Set(0, 1, TerminalCommandsB.HostCommands.GetCollarInfo)
        .Set(1, 4, CollarID);
    }

    /// <summary>
    /// After the command is echoed, this expects a plain ACK rather than a DID acknowledgement,
    /// then one 512-byte info packet with a CRC. No timeout is passed to that final receive.
    /// </summary>
    public ReadProtocol GetCollarInfo(uint CollarID)
    {
      ByteArray command = CollarInfo(CollarID);

      Getter<ByteArray> PacketPayload;

      return
        DIDCommand(command)
        .Then(GetACK(command, ACKNLOWLEDGE_TIMEOUT), ProtocolBuilders.ForwardOutput(ReceiveDataWithCRC(InfoSize).Named("Read info Packet"), out PacketPayload))
        .Named($"Read {CollarID} Collar Info")
        .SetOutput(PacketPayload)
        ;
    }

    public class Command : ByteField
    {
      public const byte WRITE_COLLAR_DATA = 0x8B;

      public const byte READ_COLLAR_DATA = 0x8A;

      public class FW : ByteField
      {
        public byte host_command;
        public int collar_id;
        public int parameter_b;
        public short parameter_c;
        public byte collar_type;
      }

      public class CollarTransfer : ByteField
      {
        public byte host_command;
        public int collar_id;
        public int start_sector;
        public byte sector_count;
        public byte data_type;
        public byte collar_type;
      }
    }
  }
}
