/*
 * Creates named pipe connections on the local machine, either as the server (Open, which waits for
 * a client) or as the client (Connect). Both return an ICompletable at once and do the work on the
 * thread pool. They complete it with a PipeConnection that owns the pipe, or fail it with a
 * TimeoutException when no connection was made. If the background task faults, they fail it with
 * the exception that task threw.
 */
using System.IO.Pipes;
using NorleRo.Interfaces;
using NorleRo.Threading;

namespace CoreLib.Networking
{
    public sealed class ProcessPipe
    {
        private const string LOCAL_MACHINE = ".";

        private const string PIPE_DOMAIN   = "\\\\.\\DRANOVEX\\";

        /// <summary>
        /// The pipe name is used exactly as given.
        /// </summary>
        private static string pipePath(string pipeName) => pipeName;

        public static ICompletable<PipeConnection> Open(string pipeName, TimeSpan timeout = default)
        {
            Completable<PipeConnection> completable = new Completable<PipeConnection>();

            Task.Run(async () =>
            {
                string            path       = pipePath(pipeName);
                NamedPipeServerStream pipeServer = new NamedPipeServerStream(path, PipeDirection.InOut);

                // A default (zero) timeout waits with no limit. Otherwise, for example with five
                // seconds, whichever finishes first, the connection wait or the delay, ends the
                // wait.
                if (timeout != default)
                {
                    await Task.WhenAny(pipeServer.WaitForConnectionAsync(), Task.Delay(timeout));
                }
                else
                {
                    await pipeServer.WaitForConnectionAsync();
                }

                if (pipeServer.IsConnected)
                {
                    completable.SetCompleted(new PipeConnection(pipeServer));
                }
                else
                {
                    // No client arrived in time, so the server stream is disposed before the
                    // failure is reported.
                    pipeServer.Dispose();
                    completable.SetFailed(new TimeoutException("Error connecting to client @" + pipeName));
                }
            }).ContinueWith(t => completable.SetFailed(t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);

            return completable;
        }

        public static ICompletable<PipeConnection> Connect(string pipeName, TimeSpan timeout = default)
        {
            Completable<PipeConnection> completable = new Completable<PipeConnection>();

            Task.Run(async () =>
            {
                string                  path       = pipePath(pipeName);
                NamedPipeClientStream pipeClient =
                    new NamedPipeClientStream(LOCAL_MACHINE,
                                              path,
                                              PipeDirection.InOut);
                if (timeout != default)
                {
                    // The result of RunAsyncPattern is not inspected here; IsConnected below
                    // decides success.
                    await Timeouts.RunAsyncPattern(timeout, (c) => pipeClient.ConnectAsync(c));
                }
                else
                {
                    await pipeClient.ConnectAsync();
                }

                if (pipeClient.IsConnected)
                {
                    completable.SetCompleted(new PipeConnection(pipeClient));
                }
                else
                {
                    completable.SetFailed(new TimeoutException("Error connecting to client @" + pipeName));
                }
            }).ContinueWith(t => completable.SetFailed(t.Exception.InnerException), TaskContinuationOptions.OnlyOnFaulted);

            return completable;
        }
    }
}
