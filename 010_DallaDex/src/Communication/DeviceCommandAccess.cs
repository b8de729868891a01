/*
 * Turns a DeviceCommand into a DeviceAccessFunction that serializes the command, sends it through
 * the API's extended command stream, and pushes the device's progress steps into a stream the
 * caller can subscribe to. Execute joins the two: it subscribes the callback before running the
 * send.
 */
using System;
using DallaDex.Processing;
using IxdaVel.Types;
using LanmeDex.DeviceCommands;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace DallaDex.Communication
{
    public class DeviceCommandAccess
    {
        public DeviceAccessFunction SendDeviceCommand(DeviceCommand Command)
        => SendDeviceCommand(Command, out var a);

        /// <summary>
        /// The progress stream is created before the access function runs, so callers can subscribe
        /// before any step is pushed. The stream is then tied to the device stream with
        /// DisposeWith.
        /// </summary>
        public DeviceAccessFunction SendDeviceCommand(DeviceCommand Command,out IStream<DeviceCommandStep> progress)
        {
            var progress1 = IStream<DeviceCommandStep>.Create(out var push);
            progress = progress1;
            return new(access => HardwareDeviceAccess.Access(access, api =>
            {
                var result = api.Extended.DeviceCommandStream(access.Device, Command.Serialize(), out var progressSteam);
                progressSteam.Subscribe(push);
                progress1.DisposeWith(progressSteam);
                return result;
            }, nameof(SendDeviceCommand)));
        }

        /// <summary>
        /// Sends the command on the given access and hands each progress step to onProgress until
        /// the command ends.
        /// </summary>
        public async Task<Failable> Execute(DeviceCommand Command, IDeviceAccess access, Action<DeviceCommandStep> onProgress)
        {
            var send = SendDeviceCommand(Command, out var progress);
            // Subscribing before awaiting send means no step is missed, and the using ends the
            // subscription when the method returns.
            using var steps = progress.Subscribe(onProgress);
            return await send(access);
        }
    }
}
