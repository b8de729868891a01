/*
 * Builds a debug window that waits for hardware to connect and then offers three buttons: read
 * telemetry, read data and identify the device. Results are logged into the panel. When the form
 * launches, onLaunch routes logger events into the panel log and registers onSelected as the
 * connected-hardware callback. onSelected then binds all three buttons to one DeviceAccess for
 * that hardware.
 */
using DevUI.Forms;
using DevUI.WinForms;
using DallaDex.Configuration;
using DallaDex.Processing;
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Logging;
using NorleRo.Reactive;

namespace DevUI.DebugTools.VertexBootupBug;

public class VertexDebugForm : FormBase<VertexBootupBugPanel, IVertexDebugPanel>
{
    private SerilogSink logger = new();
    public override string FormTitle => "Vertex Debug";
    public VertexDebugForm()
    {
        ConfigLauncher(onLaunch);
    }

    private void onLaunch(IVertexDebugPanel panel)
    {
        // Buttons start disabled; only onSelected attaches their click handlers and enables them.
        panel.GetTelemetry.IsEnabled = false;
        panel.GetData.IsEnabled = false;
        panel.Identify.IsEnabled = false;

        logger.Subscribe(ev => panel.Log.Append(ev.RenderMessage()));

        DallaDex.Debugging.DebugInterface.OnConnectedHardware(hw => onSelected(panel, hw));
    }

    void onSelected(IVertexDebugPanel panel, NorleRo.Types.HardwareIdentifier hw)
    {
        // All three click handlers capture this single access object together with the same hw
        // value.
        var access = new DeviceAccess(new UnregistratedDevice(hw));
        panel.GetTelemetry.OnClick(
            async () =>
            {
                var result = await access.Access(api => api.ReadParameter(hw, new TelemetryParameterList(false).Serialize()));
                // Only success is logged; a failed result leaves the log unchanged.
                if(result.Success) panel.Log.Append("Success!");
            });

        panel.GetData.OnClick(
            async () =>
            {
                var result = await access.Access(api => api.ReadData(hw, IxdaVel.Types.VASDataType.DEVICE, 0, 1));
                if(result.Success) panel.Log.Append("Success!");
            });

        panel.Identify.OnClick(
            async () =>
            {
                IdentificationBuilder builder = new();
                var result = await builder.BuildDevice(access); 
                if(result.Success) panel.Log.Append($"Success! {result.Value} : {result.Value.SoftwareIdentifier.FirmwareVersion}");
            });

        // The buttons are enabled only after every handler is attached, so no click reaches a
        // button that has no handler.
        panel.GetTelemetry.IsEnabled = true;
        panel.GetData.IsEnabled = true;
        panel.Identify.IsEnabled = true;
    }
}
