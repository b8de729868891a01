/*
 * Simulates a firmware update for the debugger. The registered updater builds a device stream for
 * the selected device and runs a background loop that reports progress about every 210 ms. It then
 * starts the stream with a task that returns the stream's failure or success.
 */
using NorleRo.Tracing;
using NorleRo.Classes;
using DallaDex.Processing;
using HandheldUpdateApp.Classes;
using NorleRo.Generics;
using NorleRo.Threading;

namespace HandheldUpdateApp.Modules.Debugging;

internal class UpdateDebugSimulation : DebugSimulation
{
    /// <summary>
    /// Holds the controls of the running update. Clearing it from elsewhere also ends the loop,
    /// since the loop runs only while it has a value.
    /// </summary>
    public static Optional<ProcessControls> RunningSimulation = new();

    public UpdateDebugSimulation()
    {
        DebuggerHandler.UpdateSimulation = new DebuggerHandler.Updater(simulate);

    }

    private IDeviceStream simulate(TerminalDevice device)
    {
        var cancel = ICancelTokenSource.Create("debug");

        var stream = new DeviceStream(IEventSource.Create("debug"), state.Selected!);

        async Task<Failable> task()
        {
            return await Task.Run(async Task<Failable> () =>
            {
                var control = new ProcessControls();

                RunningSimulation.Value = control;

                for (int count = 0; RunningSimulation.HasValue; ++count)
                {
                    // The checks run in the order cancel, offline, fatal, done, and the first
                    // match decides how the stream ends.
                    if (control.Cancel || stream.CancelationRequested)
                    {
                        control.Cancel = true;
                        stream.SetFailed(new OperationCanceledException("Operation canceled by user"));
                        break;
                    }

                    if (query.Main.DeviceOffline)
                    {
                        stream.SetFailed(new IxdaVel.Communication.ErrorHandling.CommInterfaceException(IxdaVel.Communication.ErrorHandling.CommErrorCode.DeviceOffline, "Device offline"));
                        break;
                    }

                    if (control.Fatal)
                    {
                        stream.SetFailed(new Exception("An unexpected error appeared"));
                        break;
                    }

                    if (control.Done)
                        break;

                    // Progress runs from 0 to 100 and wraps, so at count 101 it shows 0 again.
                    stream.OnNext(new Progress() { Current = count % 101, End = 100 });

                    await Task.Delay(200);
                    state.NotifyChanged();

                    await Task.Delay(10);
                }

                RunningSimulation.Clear();

                // Any failure set on the stream above is returned; otherwise the run counts as a
                // success.
                return stream.Failure.HasValue ? stream.Failure.Value : true;
            });
        }

        var workload = new Workload(task);
        var cTask = new CompletableTask(cancel, workload, workload);

        cTask.Start();

        stream.Start(cTask);

        return stream;
    }
}
