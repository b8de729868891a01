using Serilog.Core;
using IxdaVel;
using LanmeDex;
using NorleRo;
using NorleRo.Generics;
using NorleRo.Reactive;
using NorleRo.Types;
using DallaDex.Configuration.DeviceLists;
using NorleRo.Reflexion;

namespace DallaDex.Debugging;

public static class DebugInterface
{
    public static bool EnableRegistration { get; set; } = true;
    public static Optional<ILogEventSink> Sink {get;set;} = new Optional<ILogEventSink>();

    static bool hasStarted = false;

    /// <summary>
    /// Logging setup and content registration run only on the first call; later calls, or toggling
    /// EnableRegistration afterwards, have no effect.
    /// </summary>
    private static void maybeStart()
    {
        if (!hasStarted)
        {
            //Initialize Serilog Library
            NorleRo.LoggerConfig.StartSerilog();

            //Initialize Driver Logging
            IxdaVel.LoggerConfig.LogUSBCommunication = true;
            IxdaVel.LoggerConfig.LogProtocolTrace = true; 
        }
        //Enable Content Registration on the system
        if (EnableRegistration && !hasStarted)
        ContentLibrary.Enable();

        hasStarted = true;
    }

    /// <summary>
    /// async void: callers cannot await this, and exceptions escape to the synchronisation context.
    /// onDevice is called once for each hardware connected after the delay.
    /// </summary>
    public static async void OnConnectedHardware(Action<HardwareIdentifier> onDevice)
    {
        maybeStart();

        await Task.Delay(300);

        foreach (var hardware in await ContentLibraryRuntime.Runtime.Driver.GetConnectedHardware())
            onDevice(hardware);
    }

    public static async void OnDevice(int DeviceID, Action<DRANOVEXDevice> onDevice)
    { 
        maybeStart();

        await Task.Delay(300);

        // Polls every 500 ms until a device with DeviceID appears. onDevice may run more than once
        // if later updates contain it again.
        bool waiting = true;
        DeviceList.AllDevices.Subscribe(device =>
        {
            var find = device.Where(dev => dev.DeviceID == DeviceID).FirstOrDefault();

            if(find is DRANOVEXDevice dev)
            {
                onDevice(dev);
                waiting = false;
            }
        }, nameof(OnDevice));

        while (waiting)
        {
            await Task.Delay(500);
        }
    }
}
