/*
 * Base for the communication classes: api reaches the driver endpoint registered in
 * DeviceRegistration, and invoke wraps a token's call in a new DeviceAccess, publishes it on
 * Accessed, then awaits and returns the call's result.
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Linq;

using System.Reactive.Subjects;
using LanmeDex;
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

        protected async Task<Failable> invoke(DeviceAccessToken token, DRANOVEXDevice context, string processInfo)
		{
			var access = new DeviceAccess();
			var procces = access.StartProcess(token.Call, context, token.Cancelation, processInfo);

			// Pushed before awaiting, so subscribers see the access while it runs and can reach
			// its cancel source.
			reportAccess.OnNext(access);

			var result = await procces;
            maybeLogResult(result);
            return result;
		}
		/// <summary>
		/// Same flow as the overload above, for calls that return bytes.
		/// </summary>
		protected async Task<Failable<ByteArray>> invoke(DeviceAccessToken<ByteArray> token, DRANOVEXDevice context, string processInfo)
		{
			var access = new DeviceAccess();
			var procces = access.StartProcess(token.Call, context, token.Cancelation, processInfo);

			reportAccess.OnNext(access);

			var result = await procces;
            maybeLogResult(result);
            return result;
		}

        private void maybeLogResult(Failable fail)
        {
        }
    }
}
