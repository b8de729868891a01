/*
 * Turns protocols into HardwareFunction delegates. Each connects through Controller, runs the
 * protocol on the opened comm handle, and broadcasts Connecting, Connected or ConnectionFailure,
 * then Disconnected. The read variant reuses the plain one and returns protocol.Output only on
 * success. executeProtocol ties cancellation to the protocol and unwraps ProtocolException
 * failures. It flushes the handle after a cancellation, turns thrown exceptions into failed
 * results and disposes the handle on every path.
 */
using NorleRo;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Threading;
using IxdaVel.Driver;
using IxdaVel.API;
using IxdaVel.Types;
using NorleRo.Interfaces;
using NorleRo.Types;
using IxdaVel.ProtocolFramework;
using IxdaVel.Communication.Protocols.USB;

namespace IxdaVel.Communication.Classes
{
    public sealed class ProtocolExecution : DriverLibraryRuntime
    {
        private static bool LogExecution => LoggerConfig.LogExecution;

        public HardwareFunction Execute(Protocol protocol)
        {
            return async (device,token) =>
            {
                // Without a caller token a new event source is created, so status broadcasts and
                // cancellation checks always have a target.
                token ??= IEventSource.Create("");
                HardwareEventBroadcast.BroadCastStatus(token,device, DeviceStatus.Connecting);
                var connection = await Controller.Connect(device, token);
                if (connection.Failed)
                {
                    HardwareEventBroadcast.BroadCastStatus(token,device,DeviceStatus.ConnectionFailure);
                    // On a connection failure only ConnectionFailure is broadcast, never
                    // Disconnected.
                    return connection.Exception;
                }

                // The trace scope lasts until this lambda returns.
                using var _ = Trace.SetTrace(token, connection.Value);
                HardwareEventBroadcast.BroadCastStatus(token,device, DeviceStatus.Connected);
               
                var status = await executeProtocol(protocol, device, connection.Value, token);
                // Disconnected follows both success and failure, since executeProtocol catches
                // exceptions and returns them as results.
                HardwareEventBroadcast.BroadCastStatus(token,device, DeviceStatus.Disconnected);
                return status;
            };
        }

        public HardwareFunction<ByteArray> Execute(ReadProtocol protocol)
        {
            return async (device,token) =>
            {
                // The cast selects the non-generic Execute, and Output is read only after the run
                // succeeded.
                var result = await Execute((Protocol)protocol).Invoke(device,token);
                if (result.Success)
                    return protocol.Output;

                return result.Exception;
            };

        }


        private async Task<Failable> executeProtocol(
            Protocol Protocol, HardwareIdentifier hardware, ICommHandle handle, ICancelRequest cancel)
        {
            // Cancellation is polled through this lambda, which replaces any IsCanceled already
            // set on the protocol object.
            Protocol.IsCanceled = () => cancel.CancelationRequested;

            try
            {
                if (LoggerConfig.LogUSBCommunication)
                    Log.Information($"Executing {Protocol.Name} with {hardware}");
                var protocolResult = await Protocol.Execute(handle!);
            

                if (protocolResult.Failed)
                {
                    if (protocolResult.Exception is ProtocolException failedProto)
                    {
                        Log.Error($"Error executing {failedProto.Protocol.Name}\n Trace: {failedProto.FailurePath()}");
                        // The caller gets the ProtocolException's failure exception rather than
                        // the wrapped result, after its failure path is logged.
                        return failedProto.GetFailureException();
                    }
                    else if (protocolResult.Exception is OperationCanceledException)
                    {
                        Log.Information($"Canceled-- flushing device buffer");
                        // Unread data is drained from the handle before disposal; the cancelled
                        // result is still returned below.
                        await handle.ReadFlush();
                    }
                }
            
                return protocolResult;
            }
            catch (Exception ex)
            {
                Log.Error(ex, $"Protocol error {Protocol} : {ex}");
                return ex;
            }
            finally
            {
                // The handle is disposed on every path, so connection.Value can't be reused after
                // the run.
                handle.Dispose();
            }
        }
    }
}
