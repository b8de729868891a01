/*
 * Sends a device command and waits for the device's reply. It chooses between a single fixed
 * 5-second acknowledgement wait and a loop in which the device keeps supplying the next wait time.
 * The stream returned through the out parameter is disposed as the last protocol step and also
 * when the protocol itself is disposed.
 */
using NorleRo.Classes;
using NorleRo.Interfaces;

using IxdaVel.ProtocolFramework;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using static IxdaVel.ProtocolFramework.ProtocolBuilders;

namespace IxdaVel.Communication;


internal class DeviceCommandProtocol
{
    uint DEVICE_COMMAND_ACK_TIMEOUT = 5000;
    /// <summary>
    /// The high bit of byte 1 marks a command whose reply time is set by the device; for example
    /// 0x85 is dynamic and 0x05 is static.
    /// </summary>
    bool isDynamicProtocol(ByteArray cmd) => (cmd[1] & 0x80) == 0x80;

    public Protocol DeviceCommand(ByteArray cmd) => DeviceCommand(cmd, out _);
    /// <summary>
    /// The subsystem and its arguments are framed by DevCommands (subsystem at byte 1) and sent as one device command.
    /// </summary>
    public Protocol DeviceCommand(byte subsystem, ByteArray arguments) => DeviceCommand(subsystem, arguments, out _);
    public Protocol DeviceCommand(byte subsystem, ByteArray arguments, out IStream<NorleRo.Classes.DeviceCommandStep> delay)
        => DeviceCommand(new DevCommands().DeviceCommand(subsystem, arguments.ToArray()), out delay);
    public Protocol DeviceCommand(ByteArray cmd, out IStream<NorleRo.Classes.DeviceCommandStep> delay)
    {
        var delayed = IStream<NorleRo.Classes.DeviceCommandStep>.Create(out var notifyTimeouts);
        delay = delayed;


        IProtocolAction waitForInput = isDynamicProtocol(cmd)
                    ? dynamicTimeoutProtocol(cmd, seconds => notifyTimeouts(new NorleRo.Classes.DeviceCommandStep(seconds)))
                    : staticTimeoutProtocol(cmd);

        var protocol =  Run(
                        SetupCommand(cmd),
                        waitForInput,
                        Do(delayed.Dispose)
                       ).Named("Device Command");

        // Ties the stream to the protocol so it is also released when the protocol is disposed
        // without reaching its last step.
        delayed.DisposeWith(protocol);
        return protocol;
    }
    IProtocolAction staticTimeoutProtocol(ByteArray cmd)
        => GetACK(cmd, DEVICE_COMMAND_ACK_TIMEOUT).Named("Receiving Device ACK");

    IProtocolAction dynamicTimeoutProtocol(ByteArray cmd, Action<int> notifyTimeout)
    {
        // timeout and done are captured by waitForTimeout and updated on every pass, so each wait
        // uses the value the device sent in the previous reply.
        var timeout = DEVICE_COMMAND_ACK_TIMEOUT;
        var done = false;
        return Repeat(
            ProtocolBuilders.Execute(waitForTimeout, "dynamicTimeoutProtocol")
        ).Until(() => done).Named("wait dynamic timout");

        async Task<Failable> waitForTimeout(IxdaVel.Driver.ICommHandle handle)
        {
            var result = await GetACK(cmd, timeout).Named("Receiving Timeout Message").ExtractValue(arr => arr[2], out var nextTimeout).Execute(handle);
            if (result.Failed) return result.Exception!;

            var time = nextTimeout.Invoke();
            // Byte 2 of each reply gives the next wait in seconds, accepted from 0 to 180; 0 ends
            // the loop, and 30 sets the next wait to 30000 ms.
            if (time < 0 || time > 180) return new ResponseEvaluationException("Received Timout out of bounds");

            done = time == 0;
            timeout = (uint)(time * 1000);

            return true;
        }
    }    
}
