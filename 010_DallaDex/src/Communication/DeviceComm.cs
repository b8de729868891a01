using System;
using System.Threading.Tasks;
using System.Reactive.Linq;

using System.Reactive.Subjects;
using LanmeDex;
using IxdaVel.API;
using IxdaVel.Communication;

using NorleRo.Classes;
using NorleRo.Threading;
using NorleRo.Interfaces;
using NorleRo.CleanUp;

using NorleRo.Tracing;
using NorleRo.Formatters;

using DallaDex.Devices;
using DallaDex.Processing;

namespace DallaDex.Communication
{
    public class DeviceComm : IDeviceAccessor
    {
        protected DriverEndpoint api => DeviceRegistration.API;

        public IObservable<DeviceAccess> Accessed => reportAccess;
        Subject<DeviceAccess> reportAccess = new();

        DisposableComposite subscriptions = new();

        /// <summary>
        /// The access is published before it is awaited, so observers can track it or cancel it
        /// while it is still running.
        /// </summary>
        protected async Task<Failable> invoke(DeviceAccessToken token, DRANOVEXDevice context, string processInfo)
		{
			var access = new DeviceAccess();
			var procces = access.StartProcess(token.Call, context, token.Cancelation, processInfo);

			// Subject.OnNext runs subscribers synchronously, so a slow subscriber delays this
			// await.
			reportAccess.OnNext(access);

			var result = await procces;
            maybeLogResult(result);
            return result;
		}
		protected async Task<Failable<ByteArray>> invoke(DeviceAccessToken<ByteArray> token, DRANOVEXDevice context, string processInfo)
		{
			var access = new DeviceAccess();
			var procces = access.StartProcess(token.Call, context, token.Cancelation, processInfo);

			reportAccess.OnNext(access);

			var result = await procces;
            maybeLogResult(result);
            return result;
		}

        /// <summary>
        /// The endpoint hands out hardware functions; each call gets its own cancel source, which
        /// cancels the function's event source and stays with the access.
        /// </summary>
        protected Task<Failable> invoke(HardwareFunction function, DRANOVEXDevice context, string processInfo)
        {
            var cancel = ICancelTokenSource.Create(processInfo);
            var events = IEventSource.Create(processInfo);
            cancel.AddCancelation(events, out _);
            return invoke(new DeviceAccessToken(cancel, function(context.HardwareID, events)), context, processInfo);
        }
        protected Task<Failable<ByteArray>> invoke(HardwareFunction<ByteArray> function, DRANOVEXDevice context, string processInfo)
        {
            var cancel = ICancelTokenSource.Create(processInfo);
            var events = IEventSource.Create(processInfo);
            cancel.AddCancelation(events, out _);
            return invoke(new DeviceAccessToken<ByteArray>(cancel, function(context.HardwareID, events)), context, processInfo);
        }

        private void maybeLogResult(Failable fail)
        {
        }
    }
}
