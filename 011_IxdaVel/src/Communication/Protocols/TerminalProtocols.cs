/*
 * Chooses the protocol set for a handheld terminal or a remote trainer from its connection type,
 * its device type and whether it is in its bootloader.
 */
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Types;

namespace IxdaVel.Communication.Protocols;

public class TerminalProtocols : VersionedProtocolCollection
{
  public override bool Supports(HardwareIdentifier type)
  {
    return type.DeviceType == DRANOVEXDeviceType.HandHeldW_BT || type.DeviceType == DRANOVEXDeviceType.RemoteTrainer;
  }

  /// <summary>
  /// Remote trainers are addressed with the ReleaseTransmitter DID, and their device list uses the
  /// RT variant with 6 bytes per entry.
  /// </summary>
  private ProtocolCollection transmitter = new(DeviceDID.ReleaseTransmitter, new TerminalFirmwareProtocol.Parameter(), new TerminalFirmwareProtocol.Devices.RT());
  private ProtocolCollection transmitterBootloader = new(DeviceDID.ReleaseTransmitter, new TerminalBootloaderProtocol.Parameter(), new TerminalBootloaderProtocol.Firmware());

  private ProtocolCollection terminal = new(DeviceDID.HandheldTerminal, new TerminalFirmwareProtocol.Parameter(), new TerminalFirmwareProtocol.Devices());
  private ProtocolCollection terminalBootloader = new(DeviceDID.HandheldTerminal, new TerminalBootloaderProtocol.Parameter(), new TerminalBootloaderProtocol.Firmware());
  private ProtocolCollection terminalComm = new(new TerminalBootloaderProtocol.SerialPortFirmware());

  /// <summary>
  /// A BMPSerialPort connection is checked first and returns terminalComm whatever the device type.
  /// Any device type other than the two supported ones gets a new empty ProtocolCollection.
  /// </summary>
  public override ProtocolCollection GetProtocolVersion(HardwareIdentifier hardware)
  {
    if (hardware.CommType == CommType.BMPSerialPort)
      return terminalComm;

    DRANOVEXDeviceType type = hardware.DeviceType;
    bool inBootloader = BootloaderIdentification.IsInBootloader(hardware);

    switch (type)
    {
      case DRANOVEXDeviceType.HandHeldW_BT:
        return inBootloader ? terminalBootloader : terminal;
      case DRANOVEXDeviceType.RemoteTrainer:
        return inBootloader ? transmitterBootloader : transmitter;
      default:
        return new ProtocolCollection();
    }
  }
}
