/*
 * Provides a debug comm channel that replays recorded responses instead of talking to hardware.
 * The dispatcher accepts only DebugIdentifier and builds a ReplayCommHandle whose Rx list is that
 * identifier's list. The handle hands out Rx entries in order, one per Receive call, and can check
 * sent bytes against an expected Tx list. The interface methods wrap the synchronous results in
 * finished tasks.
 */
using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.SystemClasses;
using NorleRo.Threading;
using NorleRo.Types;

namespace IxdaVel.Driver.CommHandles
{
    public class DebugDispatcher : ICommDispatcher
    {
        public CommType CommType => CommType.DEBUG;

        /// <summary>
        /// Creates a new debug interface using <see cref="DebugIdentifier.Rx"/>
        /// </summary>
        public Task<Failable<ICommHandle>> CreateCommHandle(HardwareIdentifier deviceIdentifier, ICancelRequest cancel)
        {
            // The handle is given the identifier's Rx list by reference, so both share the same
            // list of responses.
            if (deviceIdentifier is DebugIdentifier debugId)
                return Task.FromResult(Failable.Ok<ICommHandle>(new ReplayCommHandle()
                {
                    Rx = debugId.Rx,
                    ConnectedDevice = debugId,
                }));
            return Task.FromResult(Failable.Error<ICommHandle>(new DeviceDriverException($"{deviceIdentifier} is not an Debug Identifier")));
        }

        /// <summary>
        /// A replay handle holds no resources, so there is nothing to release.
        /// </summary>
        public void Disconnect(ICommHandle handle) { }
    }
    
    /// <summary>
    /// Debug Interface to interact with binary dumps
    /// </summary>
    public class ReplayCommHandle : ICommHandle
    {
        /// <summary>
        /// Each read returns a new, empty CommIdentifier.
        /// </summary>
        public CommIdentifier CommIdentifier => new CommIdentifier();

        public HardwareIdentifier ConnectedDevice { get; init; }

        public bool IsOpen => true;

        /// <summary>
        /// Both indexes only ever grow, and a call moves its index forward even when it fails, so
        /// one failed read also uses up its entry.
        /// </summary>
        int tx_index=0;
        int rx_index=0;
        public List<ByteArray> Tx { get; set; } =new List<ByteArray>();
        public List<ByteArray> Rx { get; set; } = new List<ByteArray>();
        /// <summary>
        /// replaces receiving data with contents from the debug interfaces
        /// </summary>
        /// <param name="cnt">Required byte count</param>
        /// <param name="TimeoutMS">Ignored by this implementation</param>
        public Failable<ByteArray> Receive(int cnt, uint TimeoutMS = 0) => Receive(cnt,"", TimeoutMS);

        public Failable<ByteArray> Receive(int cnt, string name, uint TimeoutMS=0)
        {
            // A non-empty name becomes a prefix for the error text, for example "Info: Expected 4
            // Bytes, got 6".
            if (name != "") name += ": ";
            var result = Rx.GetIndex(rx_index++);
            if (result.NotNullOrDefault())
            {
                // The recorded entry must have exactly the requested length; shorter and longer
                // entries both fail.
                if (result.Length == cnt)
                    return result;
                else
                    return new DeviceDriverException(name + $"Expected {cnt} Bytes, got {result.Length}");
            }
            else
                return new DeviceDriverException(name + "No more Rx Values");
        }
        /// <summary>
        /// Compares incoming data with the expected data from the dump
        /// </summary>
        /// <returns>False if the data is not equal</returns>
        public Failable Send(ByteArray cmd)
        {
            // Each Send compares against the next Tx entry in order.
            var result = Tx.GetIndex(tx_index++);
            if(result.NotNullOrDefault())
            {
                if (cmd.SequenceEqual(result))
                    return true;
                else
                    return new DeviceDriverException($"Replay: expected {cmd}, got {result}");
            }
            else
                return new DeviceDriverException("Replay: No more Tx Values");
        }


        /// <summary>
        /// This overload skips the Tx check and succeeds for any input.
        /// </summary>
        public Failable Send(ByteArray cmd, string name)
            => true;

        public void Dispose() { }
        public void ReadFlush() { }

        /// <summary>
        /// The interface Send goes through the overload above, so no Tx comparison happens on that
        /// path.
        /// </summary>
        Task<Failable> ICommHandle.Send(ByteArray cmd, string name) => Task.FromResult(Send(cmd, name));
        /// <summary>
        /// TimeoutMS is passed along but the replay never waits.
        /// </summary>
        Task<Failable<ByteArray>> ICommHandle.Receive(int cnt, string name, uint TimeoutMS) => Task.FromResult(Receive(cnt, name, TimeoutMS));
        Task ICommHandle.ReadFlush()
        {
            ReadFlush();
            return Task.CompletedTask;
        }
    }
}
