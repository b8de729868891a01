/*
 * Delegates for asynchronous work run against a device access; the generic one also returns a
 * value, and both wrap their outcome in Failable.
 */
using DallaDex.Communication;
using DallaDex.Communication.Data;
using DallaDex.DataAccess;
using IxdaVel;
using IxdaVel.Types;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Reactive;
using NorleRo.Threading;
using NorleRo.Tracing;
using NorleRo.Types;

namespace DallaDex.Processing
{

    public delegate Task<Failable> DeviceAccessFunction(IDeviceAccess access);
    public delegate Task<Failable<TResult>> DeviceAccessFunction<TResult>(IDeviceAccess access);
}
