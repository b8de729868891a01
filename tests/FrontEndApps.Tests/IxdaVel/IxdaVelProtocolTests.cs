using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Communication.Protocols;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.CRC;
using NorleRo.Types;

namespace FrontEndApps.Tests.IxdaVel;

public class IxdaVelProtocolTests
{
    /// <summary>A device on the other end of the line: records what is sent, replies from a script.</summary>
    private sealed class ScriptedDevice(params byte[][] replies) : ICommHandle
    {
        /// <summary>
        /// All replies are flattened into one byte queue, so a protocol's reads do not have to line
        /// up with reply boundaries: each Receive takes the next bytes in order.
        /// </summary>
        private readonly Queue<byte> rx = new(replies.SelectMany(r => r));
        public List<byte[]> Sent { get; } = [];
        public CommIdentifier CommIdentifier { get; } = new();
        public HardwareIdentifier ConnectedDevice { get; } = new(7, DRANOVEXDeviceType.UNDEFINED, CommType.USB, new CommIdentifier());
        public bool IsOpen => true;

        public Task<Failable> Send(ByteArray cmd, string name)
        {
            // Each Send call becomes one entry, so Sent.Count is the number of frames sent, and
            // Sent[i] is the i-th frame.
            Sent.Add((byte[])cmd);
            return Task.FromResult(Failable.Ok());
        }

        public Task<Failable<ByteArray>> Receive(int cnt, string name, uint TimeoutMS = 0)
        {
            // Nothing is dequeued on a short read. The TimeoutException becomes the failed result,
            // so an empty script makes the first Receive fail.
            if (rx.Count < cnt) return Task.FromResult<Failable<ByteArray>>(new TimeoutException(name));
            return Task.FromResult<Failable<ByteArray>>(new ByteArray(Enumerable.Range(0, cnt).Select(_ => rx.Dequeue()).ToArray()));
        }

        public Task ReadFlush() => Task.CompletedTask;
        public void Dispose() { }
    }

    private static readonly byte[] parameters = [0x10, 0x11];
    private static readonly byte[] payload = [0xAA, 0xBB, 0xCC];

    /// <summary>The USB read-parameter conversation: echo ACK, header ACK with the length at byte 3, payload with CRC.</summary>
    private static ScriptedDevice usbParameterDevice(byte ackCode = 0x00, bool corruptCrc = false)
    {
        // Every reply starts from the real ReadParameter command bytes, so the echo and header
        // checks see the command they expect.
        byte[] cmd = (byte[])new USBCommands().ReadParameter(parameters);
        byte[] echo = [.. cmd, 0x00];
        // The header is the command with the ack code appended. Bytes 3 and 4 are then overwritten
        // with the payload length (0x00, 0x03 for the three-byte payload), so the command must be
        // at least five bytes long.
        byte[] header = [.. cmd, ackCode];
        header[3] = 0x00; header[4] = (byte)payload.Length;   // big-endian length field
        byte[] data = (byte[])CRCAlgorithms.AppendDefaultCRC(new ByteArray(payload));
        // XOR with 0xFF flips every bit of the last CRC byte, so the CRC the protocol computes can
        // never match it.
        if (corruptCrc) data[^1] ^= 0xFF;
        return new ScriptedDevice(echo, header, data);
    }

    private static IEnumerable<Exception> chain(Exception? ex)
    {
        // A null exception yields nothing, so Assert.Contains fails on a result that carries no
        // exception.
        for (; ex != null; ex = ex.InnerException) yield return ex;
    }

    [Fact]
    public async Task UsbReadParameterSendsCrcFramedArgumentsAndReturnsTheCheckedPayload()
    {
        var device = usbParameterDevice();

        var result = await new USBProtocols.USBDefaults().ReadParameter(parameters).ExecuteRead(device);

        Assert.True(result.Success, result.Exception?.ToString());
        Assert.Equal(payload, (byte[])result.Value!);
        // the command, then the arguments with their CRC16-CCITT appended low byte first
        Assert.Equal(2, device.Sent.Count);
        // (byte)crc keeps the low 8 bits. crc >> 8 is a sign-extending shift of the short, but the
        // byte cast drops the extended bits, so a negative CRC still gives the right high byte.
        short crc = CRCAlgorithms.CRC16CCITT(new ByteArray(parameters));
        Assert.Equal([.. parameters, (byte)crc, (byte)(crc >> 8)], device.Sent[1]);
    }

    [Fact]
    public async Task UsbReadParameterFailsOnABadCrcOrAnErrorResponseCode()
    {
        var badCrc = await new USBProtocols.USBDefaults().ReadParameter(parameters).ExecuteRead(usbParameterDevice(corruptCrc: true));
        Assert.False(badCrc.Success);
        Assert.Contains(chain(badCrc.Exception), e => e is ResponseEvaluationException);

        // A non-zero code in the header's last byte must surface as a ResponseCodeException
        // carrying that same code.
        var refused = await new USBProtocols.USBDefaults().ReadParameter(parameters).ExecuteRead(usbParameterDevice(ackCode: 0x05));
        Assert.False(refused.Success);
        Assert.Contains(chain(refused.Exception), e => e is ResponseCodeException { Code: 0x05 });
    }

    [Fact]
    public async Task EchoAckRejectsAReplyThatDoesNotRepeatTheCommand()
    {
        ByteArray cmd = new ByteArray(new byte[] { 0x21, 1, 2 });
        var ok = await ProtocolBuilders.SetupCommand(cmd).Execute(new ScriptedDevice([0x21, 1, 2, 0x00]));
        // Only the last byte differs from the command (3 instead of 2), so the whole echo must
        // match, not just its first byte.
        var wrongEcho = await ProtocolBuilders.SetupCommand(cmd).Execute(new ScriptedDevice([0x21, 1, 3, 0x00]));
        // With no scripted bytes, the echo read times out.
        var silent = await ProtocolBuilders.SetupCommand(cmd).Execute(new ScriptedDevice());

        Assert.True(ok.Success, ok.Exception?.ToString());
        Assert.Contains(chain(wrongEcho.Exception), e => e is ResponseEvaluationException);
        Assert.Contains(chain(silent.Exception), e => e is TimeoutException);
    }

    [Fact]
    public async Task UsbFirmwareWriteSendsEveryPageIncludingAShorterLastOne()
    {
        var commands = new USBCommands();
        byte[] init = (byte[])commands.InitFirmwareWrite();
        // A page ACK is the page command followed by 0x00, the same shape as the init ACK.
        byte[] ack(ByteArray cmd) => [.. (byte[])cmd, 0x00];
        var device = new ScriptedDevice([.. init, 0x00], ack(commands.WriteFirmwarePage(0)), ack(commands.WriteFirmwarePage(1)));
        // 1000 bytes split into a 512-byte page 0 and a 488-byte page 1, so this tests the short
        // last page.
        var firmware = new DeviceFirmware(Enumerable.Range(0, 1000).Select(i => (byte)i).ToArray());

        var result = await new USBProtocols.USBFirmware().WriteFirmware(firmware, new ProgressSink(_ => { })).Execute(device);

        Assert.True(result.Success, result.Exception?.ToString());
        // the init command, then page 0 (512 bytes) and page 1 (the last 488), each after its 7-byte page command, with CRC
        Assert.Equal([init.Length, 7 + 512 + 2, 7 + 488 + 2], device.Sent.Select(s => s.Length));
        // The CRC covers the page command and the data together, and both go out as one frame with
        // the CRC appended.
        byte[] lastFrame = [.. (byte[])commands.WriteFirmwarePage(1), .. firmware.Payload.Skip(512)];
        Assert.Equal((byte[])CRCAlgorithms.AppendDefaultCRC(new ByteArray(lastFrame)), device.Sent[2]);
    }

    [Fact]
    public async Task RfParameterWriteSendsEachPacketOfALongWriteInTurn()
    {
        // 200 bytes go out as packet 0 (128 bytes) and packet 1 (72 bytes), each header echoed and acknowledged
        byte[] header(byte no) => [0x26, 0, 0, no, 2, 128, 0];
        byte[] ack(byte no) => [.. header(no), 0x00];
        // Each packet takes two replies, one after its header and one after its data, so two
        // packets need four.
        var device = new ScriptedDevice(ack(0), ack(0), ack(1), ack(1));
        byte[] written = Enumerable.Range(0, 200).Select(i => (byte)i).ToArray();

        var result = await new RFConfigProtocols().WriteParameter(written).Execute(device);

        Assert.True(result.Success, result.Exception?.ToString());
        // The frames alternate header and data: Sent[0] is header 0, Sent[1] is packet 0, Sent[2]
        // is header 1 and Sent[3] holds the last 72 bytes with their CRC.
        Assert.Equal(header(1), device.Sent[2]);
        Assert.Equal((byte[])CRCAlgorithms.AppendDefaultCRC(new ByteArray(written[128..])), device.Sent[3]);
    }

    [Fact]
    public async Task UsbFirmwareEraseFailsWhenTheDeviceDoesNotAcknowledgeIt()
    {
        byte[] erase = (byte[])new USBCommands().EreaseFirmware();
        byte[] ack = [.. erase, 0x00];

        // The erase needs the ACK twice, and both copies are scripted.
        var acknowledged = await new USBProtocols.USBFirmware().EreaseFirmware(new DeviceIdentifier(7, CommType.USB)).Execute(new ScriptedDevice(ack, ack));
        var silent = await new USBProtocols.USBFirmware().EreaseFirmware(new DeviceIdentifier(7, CommType.USB)).Execute(new ScriptedDevice());

        Assert.True(acknowledged.Success, acknowledged.Exception?.ToString());
        // no erase ACK: the update must not go on to write over flash that was not erased
        Assert.False(silent.Success);
    }

    [Fact]
    public async Task CollarDataReadOfMoreThan64PagesStartsAtTheRequestedSector()
    {
        // Both devices are silent, so each read stops after its first frame; only that first
        // command is compared, and the results are not checked.
        var split = new ScriptedDevice();
        var single = new ScriptedDevice();

        // 65 pages from sector 64 begin with the same 64-sector read from sector 64 as a plain 64-page read
        await new TerminalFirmwareProtocol.Collars().ReadCollarData(1234, VASDataType.GPS, 64, 65).ExecuteRead(split);
        await new TerminalFirmwareProtocol.Collars().ReadCollarData(1234, VASDataType.GPS, 64, 64).ExecuteRead(single);

        Assert.Equal(single.Sent[0], split.Sent[0]);
    }

    [Fact]
    public async Task CollarDataWriteOfLessThan32KBSendsTheData()
    {
        var device = new ScriptedDevice();

        // one backed-up GPS sector: the terminal is asked to take it, and here it does not answer
        var result = await new TerminalFirmwareProtocol.Collars().WriteCollarData(1234, VASDataType.GPS, 0, new ByteArray(new byte[512])).Execute(device);

        // The write must send something before it fails for lack of an answer.
        Assert.NotEmpty(device.Sent);
        Assert.False(result.Success);
    }

    [Fact]
    public async Task HandheldCollarReadParameterReadsThePayloadLengthTheHeaderAnnounces()
    {
        var (command, response) = new HTTCollarCommands(1234).ReadParameter(parameters);
        byte[] echo = [.. (byte[])command, 0x00];
        // This header comes from the expected response that HTTCollarCommands pairs with the
        // command, and its length field sits at bytes 5 and 6 rather than the USB header's 3 and
        // 4.
        byte[] header = [.. (byte[])response, 0x00];
        header[5] = 0x00; header[6] = (byte)payload.Length;   // big-endian length field
        byte[] data = (byte[])CRCAlgorithms.AppendDefaultCRC(new ByteArray(payload));
        var device = new ScriptedDevice(echo, header, data);

        var result = await new HandheldDeviceProtocols(1234).ReadParameter(parameters).ExecuteRead(device);

        Assert.True(result.Success, result.Exception?.ToString());
        Assert.Equal(payload, (byte[])result.Value!);
    }
}
