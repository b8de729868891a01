/*
 * Runs ExecuteSequence through RecordingComm, a fake IDeviceCommandComm that records each sent
 * command name and fails the one named by FailOn, then checks where a mixed list of commands and a
 * nested sequence stops.
 */
using System.Reactive.Linq;
using DallaDex.Communication;
using LanmeDex;
using LanmeDex.DevCommands;
using LanmeDex.DeviceCommands;
using NorleRo.Classes;
using NorleRo.Reactive;

namespace FrontEndApps.Tests.DallaDex;

public class DeviceCommandTests
{
    sealed class RecordingComm : IDeviceCommandComm
    {
        public List<string> Sent { get; } = new();
        public string FailOn { get; init; } = "";
        public IObservable<DeviceAccess> Accessed => Observable.Never<DeviceAccess>();

        public Task<Failable> SendDeviceCommand(DRANOVEXDevice device, DeviceCommand Command, out IStream<Progress> progress)
        {
            // No progress is reported; the out parameter only needs a value.
            progress = IStream<Progress>.Empty;
            Sent.Add(Command.Name);
            // Both branches rely on Failable's conversions from an Exception and from a bool.
            Failable result = Command.Name == FailOn ? new Exception("no answer") : true;
            return Task.FromResult(result);
        }
    }

    static DeviceCommand command(string name, params byte[] parameters) => new(0x04, new ByteArray(parameters)) { Name = name };

    // A list of commands runs in order and stops at the first invalid or failing command: the
    // commands after it are not sent, and the failure names the command (or sequence) it stopped at.
    [Fact]
    public async Task CommandListStopsAtFirstInvalidOrFailingCommand()
    {
        var setup = new DeviceCommandSequence("Setup") { command("B", 1), command("C", 2) };
        var failing = new RecordingComm { FailOn = "B" };

        // Trace: A succeeds, the Setup sequence sends B, which fails, so C and D are never sent.
        var result = await failing.ExecuteSequence(DRANOVEXDevice.UNDEFINED, new ITotallyADeviceCommand[] { command("A", 1), setup, command("D", 3) });

        Assert.False(result.Success);
        Assert.Equal(new[] { "A", "B" }, failing.Sent);
        // The failure names the enclosing sequence, not the command B inside it.
        Assert.StartsWith("Setup failed.", result.Exception.Message);

        var comm = new RecordingComm();
        var invalid = await comm.ExecuteSequence(DRANOVEXDevice.UNDEFINED, new ITotallyADeviceCommand[] { command("A", 1), command("Zero", 0, 0), command("D", 3) });

        Assert.False(invalid.Success);
        Assert.Equal(new[] { "A" }, comm.Sent);
        Assert.StartsWith("Zero failed.", invalid.Exception.Message);
        // The inner ArgumentException and the unsent "Zero" show it was rejected before sending.
        Assert.IsType<ArgumentException>(invalid.Exception.InnerException);
    }
}
