using System;
using System.Threading.Tasks;
using IxdaVel.Communication;
using IxdaVel.Communication.ErrorHandling;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Threading;
using NorleRo.Types;
using FTD2XX_NET;
using IxdaVel.Driver.CommHandles;

namespace IxdaVel.Driver;

public sealed class UHFStayAlivePeriod
{
    private bool active = false;
    private const int KEEP_RF_ALIVE_MS = 1500;

    /// <summary>
    /// This should be called by any derivable classes after a successfull operation.
    /// </summary>
    public void FlagActive()
    {
        // Restarts the 1.5 second window in which the link counts as alive.
        lastActivity = new Timed();
        active = true;
    }

    private Timed lastActivity = new Timed();

    public void FlagDisconnected() => active = false;

    public void OnConnectionSuccess() => FlagActive();

    /// <summary> Checks if the connection is still marked as active </summary>
    public bool StillConnected() => active && lastActivity.IsMoreRecentThan((uint)KEEP_RF_ALIVE_MS);
}

public class ConnectedRFHandle : ActivityHandle, IProxyHandle
{
    /// <summary>
    /// The ticker is static, so every RF handle shares one liveness state. Activity on any handle
    /// keeps them all alive.
    /// </summary>
    private static UHFStayAlivePeriod ticker { get; } = new();

    /// <summary>
    /// The handle reports closed once the shared activity window has expired, even if the inner
    /// handle is still open.
    /// </summary>
    public override bool IsOpen => IsStillConnected() && handle.IsOpen;

    /// <summary> Enough time is given to surpass an activity hole. Workaround
    /// to check all gen3 RF devices before the connection is actually established.
    /// Mitigates the leaking spare phone calling problem by just enabling the device when needed.
    /// </summary>
    public static bool IsStillConnected() => ticker.StillConnected();

    /// <summary>
    /// A flag is set everytime this object is highsly likely to be connected to the device.
    /// GetVersion called during Connect does also implicitly waken the device. 
    /// </summary>
    public override void FlagActive() => ticker.FlagActive();
    private void flagDisconnected() => ticker.FlagDisconnected();


    protected override void OnError(Exception error)
    {
        // Code 19 marks a lost connection, so the link is flagged disconnected without refreshing
        // activity.
        if (error is ResponseCodeException { Code: (byte)ResponseCodes.ERROR_LOST_REQUEST })
        {
            // ERROR_LOST_REQUEST -> The connection has been lost, DONT FLAG ACTIVE
            flagDisconnected();
            return;
        }
        // Need to override, so Device is actually released
        if (error is TimeoutException) flagDisconnected();
        else FlagActive();


    }

    public ConnectedRFHandle(ICommHandle other, HardwareIdentifier connectedDevice) : base(other, connectedDevice)
    {
        // Creating the handle starts the liveness window straight away.
        FlagActive();
    }

    /// <summary>
    /// Check Connectivity by calling the dispatchers Connect implementation.
    /// </summary>
    /// <param name="BaseHandle">Connecting Handle</param>
    /// <param name="Device">Requested device identifier</param>
    /// <returns>Connected IOHandle wrapper</returns>
    public static async Task<Failable<ICommHandle>> Connect(ICommHandle BaseHandle, HardwareIdentifier Device, ICancelRequest cancel)
    {
        var connected = await FTDIConnect.ConnectToDevice(BaseHandle, Device, cancel);
        if (connected.Failed) return connected.Exception!;
        
        // The device identifier returned by the connect step replaces the one that was requested.
        Device = connected;

        var newHandle = new ConnectedRFHandle(BaseHandle, Device);
        newHandle.ConnectedDevice = Device;
        return newHandle;
    }

    /// <summary>
    /// Check if a given <see cref="IProxyHandle"/> is flagged as connected to the Handles Device.
    /// </summary>
    /// <param name="handle">The connectivity implementation being checked</param>
    /// <returns>True if seemingly connected.</returns>
    public static bool IsConnected(HardwareIdentifier handle) => ticker.StillConnected();
}
