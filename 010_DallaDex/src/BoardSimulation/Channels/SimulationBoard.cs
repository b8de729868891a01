/*
 * Connects to a simulation app over a named process pipe and builds a board whose channels all
 * share that one transport. Connect opens the pipe within three seconds and wraps it in a Comm
 * that sends and receives each message as Base64 text. It chains disposal so that disposing the
 * board disposes the Comm and, with it, the pipe. Control is set before OnConnected runs, so
 * subclasses such as Vertex can create further channels on the same Comm there.
 */
using CoreLib.Networking;
using NorleRo.Classes;
using NorleRo.CleanUp;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Threading;

namespace DallaDex.BoardSimulation.Channels
{
    public partial class SimulationBoard: Scope
    {
        /// <summary>
        /// Valid only once Connect has set Control.
        /// </summary>
        public ICancelEvent Cancelation => Control.Comm.Cancelations;

        public ControlBoardChannel Control { get; private set; }

        /// <summary>
        /// Private, so only nested types such as Vertex can derive; boards are built through
        /// Connect.
        /// </summary>
        SimulationBoard() { }
        protected virtual void OnConnected(SimulationHandle.IComm communication) { }

        public override void Dispose()
        {


            base.Dispose();
        }

        static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Opens the simulation app's pipe named channelName, hands its transport to the control
        /// channel and to the board's own channels; the board owns the transport from then on.
        /// </summary>
        protected static async Task<Failable<TBoard>> Connect<TBoard>(string channelName) where TBoard : SimulationBoard, new()
        {
            var pipe = await ProcessPipe.Connect(channelName, ConnectTimeout).AwaitValue();
            if (pipe.Failed)
                return pipe.Exception;

            var comm = new Comm { Connection = pipe.Value, Cancelations = new CancelTokenSource(channelName) };
            // The Comm owns the pipe and the board owns the Comm.
            comm.AddDisposable(pipe.Value);

            var board = new TBoard();
            board.AddDisposable(comm);
            board.Control = new ControlBoardChannel { Comm = comm };
            board.OnConnected(comm);
            return board;
        }

        public class Vertex: SimulationBoard, IBoardConnector<Vertex>
        {
            public static Task<Failable<Vertex>> ConnectBoard(string channelName) => Connect<Vertex>(channelName);
            public BoardChannel.USB USB { get; private set; }

            protected override void OnConnected(SimulationHandle.IComm communication)
            {
                USB = new() { Comm = communication };
            }
        }

        class Comm: Scope, SimulationHandle.IComm
        {
            public required PipeConnection Connection { get; init; }
            public bool IsOpen => Connection.IsOpen;
            public required ICancelEvent Cancelations { get; init; }

            /// <summary>
            /// The count only trims the result: a reply that decodes to count + 1 bytes loses its
            /// last byte, so 7 bytes for a count of 6 give the first 6. Any other length is
            /// returned whole. Text that is not valid Base64 comes back as the exception.
            /// </summary>
            public async Task<Failable<ByteArray>> Read(int count, int timeout = 0)
            {
                var str = await Connection.ReceiveText(timeout);
                if (str.Failed)
                    return str.Exception;
                try
                {
                    var bytes = Convert.FromBase64String(str);

                    if (bytes.Length == count + 1)
                        return bytes.Slice(0, count).ToByteArray();
                    else
                        return new ByteArray(bytes);
                }
                catch (Exception exc)
                {
                    return exc;
                }
            }

            public async Task<Failable> Write(ByteArray message, int timeout = 0)
            {
                // Each message goes out as a single Base64 string.
                string b64 = Convert.ToBase64String(message);
                return await Connection.Send(b64, timeout);
            }

            public override void Dispose()
            {

                base.Dispose();
            }
        }

    }
}
