/*
 * Extension methods that run hardware operations through the driver endpoint of the content
 * library runtime. Each takes a selector that picks a HardwareFunction from the endpoint, or a
 * DeviceAccessFunction, and calls it with a device and an event source or access. Call runs
 * untraced, Access wraps the call in a trace activity named after the calling member, and
 * InvokeTraced also turns thrown exceptions into a failed Failable holding a
 * DeviceAccessException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using LanmeDex;
using IxdaVel.Communication;
using NorleRo.Classes;
using NorleRo.Tracing;
using NorleRo.Types;

using DallaDex.Exceptions;
using IxdaVel.API;
using DriverEndpoint = IxdaVel.API.DriverEndpoint;



namespace DallaDex.Processing;


public static class HardwareDeviceAccess
{


    /// <summary>
    /// A HardwareIdentifier that is not a DRANOVEXDevice is wrapped as an unregistered device, so an
    /// access can be built for any hardware.
    /// </summary>
    private static IDeviceAccess createLocalAccess(HardwareIdentifier device) => 
            device is DRANOVEXDevice localdevice 
                ? IDeviceAccess.Create(localdevice)
                : IDeviceAccess.Create(new UnregistratedDevice(device));

    /// <summary>
    /// Read anew on every use, so the runtime's current driver endpoint is used.
    /// </summary>
    private static DriverEndpoint Endpoint => ContentLibraryRuntime.Runtime.Driver.DeviceEndpoint;

    /// <summary>
    /// A null token is replaced by a new event source for this one call.
    /// </summary>
    public static Task<Failable> Call(this HardwareIdentifier self, Func<DriverEndpoint, HardwareFunction> operation, IEventSource? token = default) => 
        operation.Invoke(Endpoint)
                 .Invoke(self, token ?? IEventSource.Create(""));

    public static Task<Failable<TResult>> Call<TResult>(this HardwareIdentifier self, Func<DriverEndpoint, HardwareFunction<TResult>> operation, IEventSource? token = default) => 
        operation.Invoke(Endpoint)
                 .Invoke(self, token ?? IEventSource.Create(""));


    /// <summary>
    /// Each call builds a new access with its own event source.
    /// </summary>
    public static Task<Failable> Invoke(this DeviceAccessFunction self, DRANOVEXDevice device) => 
        self.Invoke(createLocalAccess(device));

    public static Task<Failable<TResult>> Invoke<TResult>(this DeviceAccessFunction<TResult> self, DRANOVEXDevice device) => 
        self.Invoke(createLocalAccess(device));

    public static async Task<Failable<TResult>> Access<TResult>(this IDeviceAccess self, Func<DriverEndpoint, HardwareFunction<TResult>> operation,
                                                                [CallerMemberName] string caller = "")
    {
        // The activity stays open across the await until the result is returned; exceptions pass
        // through unchanged.
        using var trace = Trace.StartActivity(self, caller);
        return await operation.Invoke(Endpoint).Invoke(self.Device, self);
    }
                
    public static async Task<Failable> Access(this IDeviceAccess self, Func<DriverEndpoint, HardwareFunction> operation,
                                              [CallerMemberName] string caller = "")
    {
        using var trace = Trace.StartActivity(self, caller);
        return await operation.Invoke(Endpoint).Invoke(self.Device, self);
    }


    /// <summary>
    /// Inside a method ReadAll, fn.InvokeTraced(access) names its activity fn [ReadAll].
    /// </summary>
    public static async Task<Failable> InvokeTraced(this DeviceAccessFunction self, IDeviceAccess access,
        [CallerMemberName] string caller = "",
        [CallerArgumentExpression(nameof(self))] string operation = "")
    {
        using var trace = Trace.StartActivity(access, operation + " [" + caller + "]");

        try {
            return await self.Invoke(access);
        }
        catch (DeviceAccessException b) {
            // An existing DeviceAccessException is returned unwrapped; any other exception is
            // wrapped together with the access.
            return b;
        }
        catch (Exception e) {
            return new DeviceAccessException(access, e);
        }
    }

    public static async Task<Failable<TResult>> InvokeTraced<TResult>(this DeviceAccessFunction<TResult> self, IDeviceAccess access,
        [CallerMemberName] string caller = "",
        [CallerArgumentExpression(nameof(self))] string operation = "")
    {
        using var trace = Trace.StartActivity(access, operation + " [" + caller + "]");

        try {
            return await self.Invoke(access);
        }
        catch (DeviceAccessException b) {
            return b;
        }
        catch (Exception e) {
            return new DeviceAccessException(access, e);
        }
    }


    /// <summary>
    /// Here operation captures the expression for the access, and caller and operation are passed
    /// on so the inner overload does not replace them with this method's own names.
    /// </summary>
    public static Task<Failable> InvokeTraced(this IDeviceAccess self, Func<DeviceAccessAPI,DeviceAccessFunction> fun,
        [CallerMemberName] string caller = "",
        [CallerArgumentExpression(nameof(self))] string operation = "") =>
            InvokeTraced(fun.Invoke(DeviceAccessAPI.instance.Value), self, caller, operation);

    public static Task<Failable<TResult>> InvokeTraced<TResult>(this IDeviceAccess self, Func<DeviceAccessAPI, DeviceAccessFunction<TResult>> fun,
        [CallerMemberName] string caller = "",
        [CallerArgumentExpression(nameof(self))] string operation = "") =>
                InvokeTraced<TResult>(fun.Invoke(DeviceAccessAPI.instance.Value), self, caller, operation);





}
