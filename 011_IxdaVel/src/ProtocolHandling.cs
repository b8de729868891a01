/*
 * Runs protocols against devices and turns their outcome into Failable results. The async entry
 * points first get a comm handle from the dispatcher chosen by DeviceRegistration, then run the
 * protocol on a thread-pool thread. The overloads that take a handle run on the caller's thread.
 * All paths meet in executeProtocol, which traces the run and maps success to the read output or
 * plain success. It maps failures and thrown exceptions to error results, and it disposes the
 * handle in every case.
 */
using System;
using System.Threading.Tasks;
using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;
using IxdaVel.Driver;
using IxdaVel.ProtocolFramework;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;
using Serilog;
using IxdaVel.Driver.CommDispatcher;
using NorleRo.Linq;
using IxdaVel.Configuration.Devices;

namespace IxdaVel
{
    /// <summary>
    /// Dummy Wrapper for states to communicate with the actual protocol handler.
    /// </summary>
    internal sealed class ProtocolExecution
    {
        TResult executeProtocol<TResult>(Protocol Protocol, IDeviceIdentifier id, ICommHandle handle, Func<Exception, TResult> onFailure, Func<Protocol, TResult> onSucces)
        {

            // The using statement encloses the try, so the trace scope closes only after the
            // finally block has disposed the handle.
            using (var trace = TraceDriver.Protocol(Protocol, handle, id))
                try
                {
                    // Blocks on the async Execute. The async callers keep their own thread free by
                    // wrapping this in Task.Run.
                    var result = Protocol.Execute(handle).GetAwaiter().GetResult();
                    if (result) return onSucces(Protocol) ;
                    else return onFailure(result.Exception);
                }
                catch (Exception ex)
                {

                    Log.Error(ex, $"Protocol error {Protocol} : {ex}");
                    NorleRo.Tracing.Trace.Exception(ex);
                    return onFailure(ex);
                }
                finally
                {
                    // This call owns the handle: callers must not reuse it afterwards, whether the
                    // protocol succeeded, failed or threw.
                    handle.Dispose();
                }
        }

        internal async Task<Failable<ByteArray>> ExecuteReadProtocol(HardwareIdentifier deviceID, ReadProtocol Protocol, ICancelRequest cancel)
        {
            var handle = await ConnectAsync(deviceID, cancel);
            // A failed connection is returned as it is, and the protocol never runs.
            if (handle.Failed) return handle.Exception;
            return await Task.Run(() => ExecuteReadProtocol(deviceID, Protocol, handle.Value, cancel));
        }
        internal async Task<Failable> ExecuteProtocol(HardwareIdentifier deviceID, Protocol Protocol, ICancelRequest cancel)
        {
            var handle = await ConnectAsync(deviceID, cancel);
            if (handle.Failed) return handle.Exception;
            return await Task.Run(() => ExecuteProtocol(deviceID, Protocol, handle.Value, cancel));
        }
        internal Failable<ByteArray> ExecuteReadProtocol(HardwareIdentifier deviceID, ReadProtocol Protocol, ICommHandle handle, ICancelRequest cancel)
            => executeProtocol(Protocol, deviceID, handle, (ex) => Failable.Error<ByteArray>(ex), (pr) => Failable.Ok<ByteArray>(Protocol.Output));
        internal Failable ExecuteProtocol(HardwareIdentifier deviceID, Protocol Protocol, ICommHandle handle, ICancelRequest cancel)
            => executeProtocol(Protocol, deviceID, handle, (ex) => Failable.Error(ex), (pr) => Failable.Ok());

        /// <summary>
        /// The dispatcher decides whether the handle is a shared interface or a per-device
        /// connection; the trace scope covers lookup and handle creation.
        /// </summary>
        public async Task<Failable<ICommHandle>> ConnectAsync(HardwareIdentifier deviceIdentifier, ICancelRequest cancel)
        {
            using var trace = TraceDriver.Connect(deviceIdentifier);

            var dispatcher = getDispatcher(deviceIdentifier);

            NorleRo.Tracing.Trace.Tag("Dispatcher", dispatcher);

            if (dispatcher == null) return Failable.Error<ICommHandle>(new CommInterfaceException(CommErrorCode.UnknownDevice));

            return await dispatcher.CreateCommHandle(deviceIdentifier, cancel);
        }
        ICommDispatcher getDispatcher(HardwareIdentifier deviceIdentifier)
        {
            return DeviceRegistration.GetDispatcher(deviceIdentifier);
        }
    }

    static class ProtocolExecuteExtensions
    {
        static ProtocolExecution execHandler = new ProtocolExecution();
        /// <summary>
        /// The fetcher chooses which of the holder's protocols to run. The supplied handle is
        /// disposed when the run ends.
        /// </summary>
        internal static Failable Execute<TProtocolInterface>(this TProtocolInterface self, HardwareIdentifier id, ICommHandle commHandle, Func<TProtocolInterface, Protocol> fetcher) where TProtocolInterface : IHasProtocols
        {
            var cancelToken = new CancelTokenSource();
            return execHandler.ExecuteProtocol(id, fetcher(self), commHandle, cancelToken);
        }
        internal static Failable<ByteArray> Execute<TProtocolInterface>(this TProtocolInterface self, HardwareIdentifier id, ICommHandle commHandle, Func<TProtocolInterface, ReadProtocol> fetcher) where TProtocolInterface : IHasProtocols
        {
            var cancelToken = new CancelTokenSource();
            return execHandler.ExecuteReadProtocol(id, fetcher(self), commHandle, cancelToken);
        }
    }
}
