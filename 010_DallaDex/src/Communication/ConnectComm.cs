/*
 * Connects devices through the driver API, retrying once when the device answers busy with a
 * cooldown time, and works out which device actually came online. Connect for a control device
 * picks a hardware identifier, starts the retrying connect, and watches driver connection events
 * for a Connected event with that identifier's comm identifier. The access is passed to the
 * inherited invoke, which publishes it to access watchers. The event subscription is then dropped,
 * and the result is the call's failure, the controlled device, the connected device, or a
 * not-detected exception.
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Linq;

using NorleRo.Threading;
using NorleRo.Logging;
using NorleRo.Classes;
using NorleRo.Generics;
using NorleRo.Formatters;

using LanmeDex;
 
using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;

using NorleRo.Types;

using DallaDex.Processing;
using DallaDex.Configuration;

namespace DallaDex.Communication;

public sealed class ConnectComm : DeviceComm, IConnectComm
{
    private static LinkedAccessController linkedAccess = new();

	public async Task<Failable<IDeviceIdentifier>> Connect(ControlDevice controldevice,IDeviceIdentifier scope)
	{
        HardwareIdentifier hardwareId;
        // When scope already reports a connection through controldevice, that connection's
        // hardware ID is reused; otherwise controldevice supplies a proxy identifier for scope.
        if (scope.HasConnected(controldevice, out var connectedDevice))
        {
            hardwareId = connectedDevice.HardwareID;
        }
        else
        {
            hardwareId = controldevice.GetProxyIdentifier(scope);
		}

        var access = connectRetryingWhenBusy(hardwareId);

        Optional<IDeviceIdentifier> connected = new();
        // Only Connected events whose comm identifier equals hardwareId's are kept; a later match
        // overwrites an earlier one.
        var subscription = IxdaVel.DriverAPI.Handle.ConnectionEvents.Subscribe(con =>
        {
            if (con.Status == IxdaVel.Types.DeviceStatus.Connected)
            {
                if(con.CommIdentifier.Equals(hardwareId.CommIdentifier))
                connected.Value = con.Device;
            }
        });

        var result = await invoke(access, controldevice, $"Connecting {scope.FriendlyName()}");
        // Disposed once invoke returns, so later connection events cannot change connected.
        subscription.Dispose();

        if (result.Failed)
		{
			return result.Exception;
		}

		// A call that succeeded but saw no matching event still fails as not detected.
		if(connected.HasValue)
		{
			// If the connected device itself has a connection through controldevice, that
			// controlled device is returned instead.
			if (connected.Value.HasConnected(controldevice, out var controlledDevice))
				return controlledDevice;//found a controlling device. Awesome.

            return Failable.Ok(connected.Value);
        }
		else
		{
            return new DeviceCommException(scope,$"{scope} not detected");
        }
	}
    /// <summary>
    /// Method used to manually connect to RF.
    /// </summary>
    public async Task<Failable> Connect(DRANOVEXDevice RFDevice)
    {
        var access = connectRetryingWhenBusy(RFDevice.HardwareID);

        return await invoke(access, RFDevice, "");
    }

    /// <summary>
    /// Each _getCall starts a new driver connect and adds its cancelation to the composite, so
    /// cancelling the returned token cancels whichever attempt is running; at most one retry is
    /// made.
    /// </summary>
    private DeviceAccessToken connectRetryingWhenBusy(HardwareIdentifier identifier)
    {
        var cancelation = new CancelTokenSourceComposite();

        Func<Task<Failable>> _getCall = () =>
        {
            var token = api.ConnectDevice(identifier);
            cancelation.Add(token.Cancelation);
            return token.Call;
        };

        var task = Task.Run(async () =>
        {
            DeviceBusyException? busy = default;

            var result = await _getCall();

            if (result.IsFalse(out var error)
                && error is DeviceBusyException busy2
                && busy2.CooldownUntil != null) { busy = busy2; }

            if (busy != null)
            {
                // Used only for the log and truncated, e.g. a cooldown 12.7 s ahead logs 12s.
                var seconds = (int)(busy.CooldownUntil!.Value - DateTime.Now).TotalSeconds;

                Log($"Device busy for aprox. {seconds}s");

                //cancelable sleep;
                while (DateTime.Now <= busy.CooldownUntil!.Value && !cancelation.IsCanceled)
                    Timers.Wait(500);

                // The wait above polls every 500 ms until the cooldown passes or cancellation;
                // when cancelled, no retry is made and the busy failure is returned.
                if (!cancelation.IsCanceled)
                {
                    Log("Retry connecting " + getName(identifier));
                    result = await _getCall();
                }
            }
            return result;
        });

        return new DeviceAccessToken(cancelation, task);
    }
    string getName(IDeviceIdentifier scope)
    {
        // A zero DeviceID and an UNDEFINED type both print as "Any", e.g. type UNDEFINED with ID 5
        // gives "Any, ID: 5".
        var id = scope.DeviceID == 0 ? "Any" : scope.DeviceID.ToString();
        var type = scope.DeviceType == DRANOVEXDeviceType.UNDEFINED ? "Any" : scope.DeviceType.ToString();
        return type + ", ID: " + id;
    }

    /// <summary>
    /// Defaults to a no-op, so logging happens only when a caller sets it through init.
    /// </summary>
    internal Action<string> Log { get; init; } = _ => { };
}
