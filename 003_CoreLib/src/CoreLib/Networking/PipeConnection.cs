/*
 * Wraps a connected pipe stream as a line-based text channel: each message is one line, written
 * with WriteLineAsync and read with ReadLineAsync. Sends and receives pick one of three modes, in
 * this order of precedence: a millisecond timeout, a token from ActiveCancelation, or a wait with
 * no limit. Results are Failable values. An IOException disposes the whole connection, including
 * the pipe registered with the Scope base, while other errors leave it open.
 */
using System.IO.Pipes;
using System.Text;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace CoreLib.Networking
{
    public sealed class PipeConnection : Scope, IHasName
    {
        #region ConstructorAndDestructor

        private readonly StreamReader reader;
        private readonly StreamWriter writer;

        /// <summary>
        /// Takes over a connected pipe; disposing the connection closes the pipe.
        /// </summary>
        public PipeConnection(PipeStream pipe)
        {
            reader = new StreamReader(pipe);
            // AutoFlush pushes each written line into the pipe at once, so the peer's ReadLine
            // sees it without waiting for a buffer flush.
            writer = new StreamWriter(pipe) { AutoFlush = true };
            // IsOpen is read live from the pipe each time it is queried.
            isOpen = () => pipe.IsConnected;
            AddDisposable(pipe);
        }

        #endregion

        /// <summary>
        ///     Specific to stream if still pipe is open
        /// </summary>
        private NorleRo.Predicate isOpen;

        /// <summary>
        ///     Specific to stream if still pipe is open
        /// </summary>
        public bool IsOpen => isOpen();

        /// <summary>
        /// When this is set and no timeout is given, each send or receive asks it for a token and
        /// disposes that request once the operation ends.
        /// </summary>
        public NorleRo.Threading.ICancelSourceEmitter ActiveCancelation { get; set; }
        bool                                               useActiveCancelation => ActiveCancelation != null;

        public string Name { get; init; }

        public async Task<Failable<string>> ReceiveText(int timeout = 0)
        {
            try
            {
                string msg = "";
                if (timeout != 0)
                {
                    // A non-zero timeout takes precedence over ActiveCancelation. For example, a
                    // timeout of 500 limits the read to half a second through
                    // Timeouts.RunAsyncPattern.
                    Failable<string> response = await NorleRo.Threading.Timeouts.RunAsyncPattern(
                        TimeSpan.FromMilliseconds(timeout), reader.ReadLineAsync);

                    if (response.Failed) return response.Exception;

                    msg = response.Value;
                }
                else
                {
                    if (useActiveCancelation)
                    {
                        using (ActiveCancelation.RequestToken(out System.Threading.CancellationToken token))
                        {
                            msg = await reader.ReadLineAsync(token);
                            // If the token was cancelled even though a line came back, that line
                            // is discarded and a cancellation failure is returned instead.
                            if (token.IsCancellationRequested)
                            {
                                return new Failable<string>(
                                    new OperationCanceledException("Sending message was been canceled"));
                            }
                        }
                    }
                    else
                    {
                        msg = await reader.ReadLineAsync();
                    }
                }

                // An empty line and a null (end of stream) both count as a failure, so empty text
                // can't get through as a message.
                if (msg == "" || msg == null) return new Exception("Nothing received");

                return msg;
            }
            catch (IOException connectEx)
            {
                // An I/O error is treated as a lost connection: the connection and its pipe are
                // disposed before the error is returned.
                Dispose();
                return connectEx;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }


        public async Task<Failable> Send(string message, int timeout = 0)
        {
            try
            {
                if(timeout != 0)
                {
                    // The timed path returns the Failable from RunAsyncPattern as it is.
                    return await Timeouts.RunAsyncPattern(TimeSpan.FromMilliseconds(timeout),
                     (System.Threading.CancellationToken cancel) => writer.WriteLineAsync(new StringBuilder(message), cancel));
                }
                else
                {
                    if (useActiveCancelation)
                    {
                        using (ActiveCancelation.RequestToken(out System.Threading.CancellationToken token))
                        {
                            await writer.WriteLineAsync(new StringBuilder(message), token);
                            if (token.IsCancellationRequested)
                            {
                                return new OperationCanceledException("Sending message was been canceled");
                            }
                        }
                    }
                    else
                    {
                        await writer.WriteLineAsync(message);
                    }
                }

                // The true value converts to a successful Failable.
                return true;
            }
            catch (IOException connectEx)
            {
                Dispose();
                return connectEx;
            }
            catch (Exception ex)
            {
                return ex;
            }
        }
    }
}
