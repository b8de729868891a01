/*
 * Top-level scaffold that shows NoDevices when no device is selected, DefaultApp when the selected
 * device needs no backups, and BuggedDeviceApp otherwise.
 */
using System.Reactive.Linq;
using Microsoft.AspNetCore.Components;
using static HandheldUpdateApp.UI.TerminalUpdater;
using NorleRo.Reactive;

namespace HandheldUpdateApp.UI.Structure;

public class Views : AppScaffold
{

    [Parameter]
    public RenderFragment NoDevices { get; set; }
    [Parameter]
    public RenderFragment DefaultApp { get; set; }
    [Parameter]
    public RenderFragment BuggedDeviceApp { get; set; }

    protected override void DisplayHandler(AppQueries query)
    {
        if (!query.Main.DeviceSelected)
        {
            
            DisplayFragment(NoDevices, nameof(NoDevices));
        }
        else if (query.Main.NoBackupsRequired)
        {
            DisplayFragment(DefaultApp, nameof(DefaultApp));
        }
        else
        {
            DisplayFragment(BuggedDeviceApp, nameof(BuggedDeviceApp));
        }
    }
}
