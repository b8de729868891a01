/*
 * Puts a fake handheld terminal into the app state while no real hardware is connected. On
 * debugger start it watches the device list to record whether real devices ever appeared. It then
 * reacts to each app state change. It either adds or removes the simulated device according to
 * Debugger.SimulateDevice or, while that device is busy, only toggles its offline flag.
 */
using HandheldUpdateApp.Classes;
using static HandheldUpdateApp.Domain.AppHandles;
using HandheldUpdateApp.UI;
using HandheldUpdateApp.UI.Components;
using static HandheldUpdateApp.UI.TerminalUpdater;
using Microsoft.AspNetCore.Components;
using NorleRo.CleanUp;
using NorleRo.Classes;
using NorleRo.Reactive;
using NorleRo.Types;

namespace HandheldUpdateApp.Modules.Debugging;

public class DeviceSimulationModule : HandheldUpdateApp.Domain.TerminalUpdaterModule, IDebugModule
{
    [Inject] Devices? devices { set; get; }

    public void OnDebuggerStarted(Binding appstate, Debugger debugger)
    {
        createDeviceSimulation(appstate);
        debugger.NotifyChanged();
    }

    private TerminalDevice sampleDevice(uint deviceid, DRANOVEXDeviceType type)
    {
        return new TerminalDevice(LanmeDex.DRANOVEXDevice.UNDEFINED)
        {
            PCBType = TypePCB.HHTV6,
            IsInBootloader = true,
            FirmwareVersion = "1.2.3",

            DeviceID = deviceid,
            DeviceType = type
        };
    }

    private void createDeviceSimulation(Binding state)
    {
        var simulated = sampleDevice(1234, DRANOVEXDeviceType.Handheld_Terminal);

        Action doSimulate = async () =>
        {
            IReadOnlyList<TerminalDevice> list = state.AvailableDevices;

            // Any device with another ID means real devices are listed, so the simulation is not
            // started.
            if (list.Any(d => d.DeviceID != simulated.DeviceID))
            {
                Debugger.IsSimulated = false;
                return;
            }

            await Task.Delay(20);

            // These changes and the NotifyChanged run after the 20 ms delay, outside the change
            // handler that invoked this lambda.
            state.AvailableDevices = [simulated];
            simulated.IsOffline = false;
            state.Selected = simulated;

            Debugger.IsSimulated = true;
            state.NotifyChanged();
        };

        Action stopSimulation = async () =>
        {
            await Task.Delay(20);

            // Restores the real device list and selects its first entry, or null when the list is
            // empty.
            state.AvailableDevices = devices.DeviceList.ToArray();
            state.Selected = devices.DeviceList.FirstOrDefault();

            Debugger.IsSimulated = false;
            state.NotifyChanged();
        };

        // Set once the device list emits a nonempty list and never reset, so from then on a
        // running simulation is only stopped.
        bool actualHardware = false;

        if (devices is not null)
            devices.DeviceList.Subscribe((list) =>
                {
                    if (!actualHardware && list.Any())
                        actualHardware = true;
                },
                "createDeviceSimulation"
            ).DisposeWith(this);

        Debugger.SimulateDevice = true;

        state.OnChanged(() =>
        {
            if (actualHardware)
            {
                if (Debugger.IsSimulated)
                    stopSimulation.Invoke();

                return;
            }

            // While the simulated device is doing anything other than idle it is not removed.
            // Clearing SimulateDevice marks it offline instead, and setting it again brings it
            // back online.
            if (Debugger.IsSimulated && state.Activity.Kind.GetValueOrDefault() != DeviceActivity.kind.Idle)
            {
                var isOffline = !Debugger.SimulateDevice;

                if (state.Selected.IsOffline != isOffline)
                {
                    state.Selected.IsOffline = isOffline;
                    state.NotifyChanged();
                }

                return;
            }

            // The IsSimulated checks keep the NotifyChanged inside doSimulate and stopSimulation
            // from starting the same action again.
            if (Debugger.SimulateDevice && !Debugger.IsSimulated)
                doSimulate.Invoke();

            else if (!Debugger.SimulateDevice && Debugger.IsSimulated)
                stopSimulation.Invoke();

        }, callOnCreation: false).DisposeWith(this);
    }
}
