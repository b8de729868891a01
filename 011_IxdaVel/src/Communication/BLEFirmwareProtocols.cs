/*
 * Builds Bluetooth firmware-update protocols: fixed command frames that switch a device between
 * bootloader and firmware, an erase command, and a paged write. Each method returns a Protocol
 * that does nothing until it is executed. All of them draw on the command builder held in the
 * static field of BlueoothProtocolBase. The write splits the payload into pages and sends each
 * page as a command, acknowledge, data and acknowledge exchange, reporting progress as it goes.
 */
using IxdaVel.Communication.Classes;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;

using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Types;

namespace IxdaVel.Communication;
public class BluetoothFirmwareUpdate : BlueoothProtocolBase, IHasFirmwareProtocols
{
    private const byte DeviceCommand = 0x2C;

    private readonly ByteArray jumpBootloader = [DeviceCommand, 0x01, 0x01, 0xCD, 0xAB, 0x00, 0x00];
    private readonly ByteArray jumpFirmware = [DeviceCommand, 0x01, 0x02, 0xBA, 0xDC, 0x00, 0x00];

    /// <summary>
    /// Only sends the frame; unlike JumpFirmware, it waits for no acknowledgement.
    /// </summary>
    public Protocol JumpBootloader()
        => jumpBootloader.DeviceCommand();

    public Protocol JumpFirmware()
        => jumpFirmware.DeviceCommand().Then(jumpFirmware.GetACK(10000));

    public Protocol EreaseFirmware(IDeviceIdentifier device)
        => commands.EraseFirmware(device.DeviceID, device.DeviceType).DeviceCommand(5000);

    public Protocol WriteFirmware(DeviceFirmware data, ProgressSink progress)
    {
        // Pages are 512 bytes and the short tail is kept, so a 1300-byte payload gives pages of
        // 512, 512 and 276. SetTotal runs when the protocol is built, not when it executes.
        var pagedata = new ByteArray(data.Payload).Batch(512, yieldRemainder: true).ToArray();
        var total = pagedata.Length;
        progress.SetTotal(total, "WriteFirmware");
        return ReadProtocolExtensions.AsProtocol(new ProtocolDelegate(async handle =>
        {
            for (var pageNo = 0; pageNo < total; pageNo++)
            {
                // Progress advances before every page but the first, and once more after the loop,
                // so it ends at exactly total. With 3 pages it increments at pages 1 and 2 and
                // then at the end. Skipped pages still count.
                if (pageNo != 0)
                    progress.Increment();
                if (pagedata[pageNo].AllFF())
                    continue;
                var command = commands.WriteFirmware(pageNo, total);
                var writeResult = await ProtocolBuilders.Run(
                    command.SendCommandGetACK(1000),
                        pagedata[pageNo].SendDataWithCRC(),
                        command.GetACK(5000))
                    .Named($"Sending page {pageNo}")
                    .Execute(handle);
                // A failed page ends the write at once with its exception. Later pages are not
                // sent and the final increment is skipped.
                if (writeResult.Failed)
                {
                    return writeResult.Exception;
                }
            }
            progress.Increment();
            return true;
        }), "Write BLE Firmware");
    }
}

public class WriteConfigBLE : BlueoothProtocolBase
{

}

public class BlueoothProtocolBase
{
    /// <summary>
    /// Static, so every derived protocol class shares one command builder.
    /// </summary>
    protected readonly static BluetoothCommandArray commands = new BluetoothCommandArray();
}
