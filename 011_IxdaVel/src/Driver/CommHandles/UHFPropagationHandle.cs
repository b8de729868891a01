/*
 * Routes sends and receives over UHF radio through the connected handle, using the RX and TX
 * frequencies set on this wrapper. When the wrapped handle is a CommHandleBase, its own logging is
 * switched off and transfers are logged here under the "UHF" label instead. The wrapper owns the
 * inner handle and disposes it with itself.
 */
using IxdaVel.Communication.Protocols.RF;
using NorleRo.Classes;

using NorleRo.Generics;
using NorleRo.Threading;
using NorleRo.Types;


namespace IxdaVel.Driver.CommHandles;

    public sealed class UHFPropagationHandle : ICommHandle
    {
        public Action<Activity> ActivityLogger = _ => { };

        public UHFPropagationHandle(ICommHandle handle, HardwareIdentifier connected)
        {
            if (handle is CommHandleBase comm)
            {
                // Turns off per-frame logging on the inner handle so each transfer is logged once,
                // by LogTransfer in Send and Receive.
                comm.DO_LOG = false; 
            }

            this.handle = handle;
            this.connected = connected;
        }

        /// <summary>
        /// Zero or negative values leave that frequency unchanged, so SetFrequency(TX: 868) changes
        /// only TX. Both frequencies stay 0 until set.
        /// </summary>
        public void SetFrequency(int RX = 0, int TX = 0)
        {
            if (RX > 0)
            {
                rxFrequency = RX;
            }

            if (TX > 0)
            {
                txFrequency = TX;
            }
        }

        public bool IsOpen => handle.IsOpen;

        public CommIdentifier CommIdentifier => connected.CommIdentifier;
        public HardwareIdentifier ConnectedDevice => connected;

        public async Task<Failable> Send(ByteArray msg, string name)
        {
            // The message is sent through the UHF protocol at the current TX frequency. Only a
            // successful send is logged.
            var sent = await protocols.SendUHF(msg, txFrequency).Execute(handle);

            if (sent)
            {
                CommHandleBase.LogTransfer("UHF", "TX", msg, name);
            }

            return sent;
        }

        /// <summary>
        /// The count argument is not used. The timeout and the RX frequency go to the UHF receive
        /// protocol, and only successful reads are logged.
        /// </summary>
        public async Task<Failable<ByteArray>> Receive(int cnt, string name, uint TimeoutMS = 0)
        {
            var received = await protocols.ReceiveUHF(TimeoutMS, rxFrequency).ExecuteRead(handle);

            if (received)
            {
                CommHandleBase.LogTransfer("UHF", "RX", received, name);
            }

            return received;
        }

        /// <summary>
        /// A no-op. Nothing is buffered here to discard.
        /// </summary>
        public Task ReadFlush() => Task.CompletedTask;

        public void Dispose() => handle.Dispose();

        /// <summary>
        /// Activity record with a frequency. It starts as successful with an empty message, and its
        /// RX and TX subclasses mark the direction.
        /// </summary>
        public class Activity : IHasResult
        {
            public required double Frequency { get; init; }
            
            public bool Success { get; set; } = true;
            public string Message { get; set; } = "";

            public class RX : Activity { }
            public class TX : Activity { }
        }

        private readonly ICommHandle handle;
        private readonly HardwareIdentifier connected;
        private int rxFrequency;
        private int txFrequency;

        private static UHFPropagationProtocols protocols = new();
    }
