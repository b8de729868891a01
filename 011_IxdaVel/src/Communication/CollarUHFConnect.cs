/*
 * Connects to a collar over the RF link by sending a connect command again and again until a
 * usable reply arrives or a time budget runs out. Each attempt is published as a
 * DriverConnectState on a static subject, which subscribers can filter by CommIdentifier.
 * UHFConnectAlgorithm fills the command with the device ID and type and reads eight-byte replies.
 * It maps the status byte to an internal state and, on success, rewrites the identifier's ID and
 * type from the reply. BootloaderConnect and the bootloader variant of the connect flow reach the
 * same algorithm with bootloader replies allowed.
 */
using System.Reactive.Subjects;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Configuration.Commands;
using IxdaVel.Communication.Protocols;
using IxdaVel.Communication.Protocols.USB;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using IxdaVel.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Linq;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Communication
{
    /// <summary>
    /// Connecting is published for the first attempt of a connect call, and Retry for every later
    /// attempt.
    /// </summary>
    public record DriverConnectState(HardwareIdentifier Device,DriverConnectState.state State)
    {
        public enum state { Connecting, Retry}
        public static DriverConnectState Connecting(HardwareIdentifier device) => new DriverConnectState(device, state.Connecting);
        public static DriverConnectState Retry(HardwareIdentifier device) => new DriverConnectState(device, state.Retry);
    }
    public sealed class CollarUHFConnect : DriverLibraryRuntime, IDeviceConnect
    {
        /// <summary>
        /// This subject is static, so events from every connect call on any device reach every
        /// subscriber of the unfiltered overload.
        /// </summary>
        internal static Subject<DriverConnectState> ConnectionEvent { get; set; }=
            new Subject<DriverConnectState>();
        /// <summary>
        /// The returned IDisposable must be disposed to stop receiving callbacks.
        /// </summary>
        public static IDisposable Subscribe(Action<DriverConnectState.state> OnState)
        {
            return ConnectionEvent.Subscribe((v) => OnState(v.State));
        }

        /// <summary>
        /// Only events whose device CommIdentifier is Equal to id are passed on; all other devices
        /// are ignored.
        /// </summary>
        public static IDisposable Subscribe(CommIdentifier id, Action<DriverConnectState.state> OnState)
        {
            return ConnectionEvent.Subscribe(state =>
            {
                if (state.Device.CommIdentifier.Equals(id)) OnState(state.State);
            });
        }

        public Task<Failable<ICommHandle>> Connect(HardwareIdentifier hardwareIdentifier, ICancelRequest cancelation)
        {
            return Controller.Connect(hardwareIdentifier, cancelation);
        }

        public Task<Failable<ICommHandle>> ConnectBootloader(HardwareIdentifier hardwareIdentifier, ICancelRequest cancelation)
        {
            // Wrapping the identifier in BootloaderHardware is the only difference from the normal
            // Connect path.
            hardwareIdentifier = new BootloaderHardware(hardwareIdentifier);
            return Connect(hardwareIdentifier, cancelation);
        }

        /// <summary>
        /// One static instance is shared by all callers; the algorithm keeps its per-call state in
        /// locals and a per-call _timout object.
        /// </summary>
        private static UHFConnectAlgorithm connectAlgorithm = new UHFConnectAlgorithm();
        public ProtocolDelegate BootloaderConnect(HardwareIdentifier hardwareIdentifier, ICancelRequest cancellation)
        {
            return new ProtocolDelegate(async handle =>
            {
                // Passes EnterBootloader as true, so a reply flagged as bootloader counts as a
                // success instead of an error.
                return await connectAlgorithm.ConnectToDevice(handle, hardwareIdentifier, cancellation,true);
            });
        }
    }

    internal class UHFConnectAlgorithm
    {
        public static TimeSpan ConnectTimeoutPeriod => ConfigLibrary.ConnectRFTimout;
        private IProtocolAction connectCommand(ByteArray cmd)
        {
            // Sends the frame and waits for an ACK, with 2000 as the ACK timeout argument.
            return ProtocolBuilders.SendCommandGetACK(cmd, 2000);
        }

        private enum state { Success, Timout, NoHandshake, NothingReceived, Bootloader, NoResult, InvalidIDType,UNDEFINED_CODE}
        private record responseResult(state State, ByteArray response);
        /// <summary>
        /// A mutable elapsed counter passed by reference to listenForResponse, so both methods
        /// spend from one budget. Time is counted by adding fixed steps, not by measuring the
        /// clock.
        /// </summary>
        private class _timout
        {
            public bool CanContinue => Ellapsed.TotalMilliseconds < ConnectTimeoutPeriod.TotalMilliseconds;
            public TimeSpan Ellapsed { get; set; } = TimeSpan.Zero;
        }
        public async Task<Failable<HardwareIdentifier>> ConnectToDevice(ICommHandle handle, HardwareIdentifier hardwareIdentifier,
            ICancelRequest cancellation,bool EnterBootloader = false)
        {
            var ellapsed = new _timout();
            // Each receive waits up to this step, and each failed receive adds the same 500 ms to
            // the elapsed count.
            int TimeoutStep = 500;
            ByteList cmd = new ByteList(7).Set((int)FTDICommand.ConnToCol);

            // For the RF stick only the command code is sent, and bytes 1 to 6 stay as ByteList
            // initialised them.
            if (hardwareIdentifier.DeviceType != DRANOVEXDeviceType.SETCollarRFStick)
            {
                // The ID goes big-endian into bytes 1 to 4, and the device type bytes start at
                // offset 5.
                cmd.SetFromIndex(1, (byte[])hardwareIdentifier.DeviceID.ToByteArray(Endian.Big));
                var type = RFNotAlwaysSendingDeviceClassFix.SetType(hardwareIdentifier.DeviceType, EnterBootloader);
                cmd.SetFromIndex(5, (byte[])type);
            }
            // Flushes before the first send so that leftover bytes are not read as this device's
            // reply.
            await handle.ReadFlush();
            var isRetry = false;
            while (ellapsed.CanContinue)
            {
                DriverConnectState eventState = isRetry ? DriverConnectState.Retry(hardwareIdentifier):
                    DriverConnectState.Connecting(hardwareIdentifier);
                isRetry = true;
                CollarUHFConnect.ConnectionEvent.OnNext(eventState);

                var sent = await connectCommand(cmd).Execute(handle);
                // A send failure ends the whole connect at once, without a retry.
                if (sent.Failed) return sent.Exception;
                var reply = await listenForResponse(handle,TimeoutStep,cancellation,ellapsed);
                // listenForResponse fails on an exhausted budget, a wrong reply length or
                // cancellation, and each of these ends the connect.
                if (reply.Failed) return reply.Exception;
                var result = reply.Value.State;
                switch (result)
                {
                    case state.Success:
                        return adjustHardwareIdentifier(hardwareIdentifier, (byte[])reply.Value.response);
                    case state.Bootloader:
                        // A bootloader reply is a success when EnterBootloader is set and is
                        // returned like a normal success.
                        if(!EnterBootloader) return new Exception("Connected device is in bootloader");
                        return adjustHardwareIdentifier(hardwareIdentifier, (byte[])reply.Value.response);
                    default:
                        break;
                }

                // Cancellation is checked here only after a reply that was not a success.
                if (cancellation.CancelationRequested) return new OperationCanceledException("Connect process has been canceled");
                if (ellapsed.CanContinue)
                {
                    Log.Information($"UHF Connect error, Reason {result}");
                    // Short pause between attempts; the 50 ms is added to the elapsed budget so
                    // repeated quick replies still end the loop.
                    await Task.Delay(50);
                    ellapsed.Ellapsed += TimeSpan.FromMilliseconds(50);
                    continue;
                }
                else
                {
                    // Once the budget is spent, the last attempt's state decides the error.
                    // NoResult and UNDEFINED_CODE fall through to the break and reach the generic
                    // exception below.
                    if (result == state.NothingReceived || result == state.Timout)
                        return new DeviceConnectException("No Hello Packet received.", DeviceConnectException.Code.NoResponse);
                    else if (result == state.NoHandshake)
                        return new DeviceConnectException("Handshake failure.", DeviceConnectException.Code.Handshake);
                    else if (result == state.InvalidIDType)
                        return new DeviceConnectException($"Error: {ErrorHandling.ResponseCodes.Default.NO_VALID_ID_TYPE}", DeviceConnectException.Code.Error);
                    break;
                }
            }

            return new Exception("Connect process invalid state");
        }

        /// <summary>
        /// Loops until one eight-byte reply arrives and returns it whatever its status code; failed
        /// receives only use up time.
        /// </summary>
        private async Task<Failable<responseResult>> listenForResponse(ICommHandle handle, int timoutStep, ICancelRequest cancellation, _timout ellpased)
        {
            while (!cancellation.CancelationRequested)
            {
                var response = await handle.Receive(8, "Connect Response", (uint)timoutStep);

                if (response.Failed)
                {
                    // While budget remains, a failed receive is retried after the step is added
                    // below.
                    if (!ellpased.CanContinue)
                    {
                        return response.Exception;
                    }
                }
                else
                {
                    var arr = response.Value;
                    if (arr.Length != 8) return new Exception("Invalid FTDI response length");

                    // Byte 7 of the reply carries the status code, and unknown codes map to
                    // UNDEFINED_CODE.
                    var result = (ErrorHandling.ResponseCodes.Default)arr[7] switch
                                 {
                                     ErrorHandling.ResponseCodes.Default.SUCCESS => state.Success,
                                     ErrorHandling.ResponseCodes.Default.NO_HELLO_PACKET => state.NothingReceived,
                                     ErrorHandling.ResponseCodes.Default.CONNECT_ERROR => state.NoHandshake,
                                     ErrorHandling.ResponseCodes.Default.DEV_CONFIG_ACKN_TIMEOUT => state.Timout,
                                 ErrorHandling.ResponseCodes.Default.NO_VALID_ID_TYPE => state.InvalidIDType,
                                     _ => state.UNDEFINED_CODE
                                 };
                    // A success whose byte 6 equals 128 is reported as Bootloader, and
                    // ConnectToDevice then accepts or rejects it.
                    if (result == state.Success && arr[6] == 128) result = state.Bootloader;

                    return new responseResult(result, arr);
                }
                ellpased.Ellapsed += TimeSpan.FromMilliseconds(timoutStep);
                if (!ellpased.CanContinue)
                {
                    return new Exception("Timout reached");
                }
            }
            return new OperationCanceledException("Connect process has been canceled");
        }

        private HardwareIdentifier adjustHardwareIdentifier(HardwareIdentifier hardwareIdentifier, byte[] data)
        {
            // Mutates the caller's identifier in place and returns the same object, with the ID
            // read big-endian from reply bytes 1 to 4.
            hardwareIdentifier.DeviceID = (uint)data.Slice(1, 4).ToByteArray().ToInt(Endian.Big);
            var typeLower = data[5];
            var typeUpper = data[6];
            // The upper byte is kept only if it is a known DRANOVEXDeviceClass, otherwise 1 is
            // used. Example: lower 0x05, unknown upper 0x7F gives 0x0105.
            var type = (typeLower) | ((byte)(typeUpper > 0 && Enums.TryGetValue<DRANOVEXDeviceClass>(typeUpper, out var devClass)?(int)devClass : 1) << 8);


            // If the combined value is not a defined DRANOVEXDeviceType, the old DeviceType is
            // kept.
            if (Enums.TryGetValue<DRANOVEXDeviceType>(type, out var devType)) hardwareIdentifier.DeviceType = devType;
            return hardwareIdentifier;
        }
    }
}
