/*
 * Scaffold that picks the fragment for the current activity, checking updating, then backup, then
 * restore, so the first matching condition wins.
 */
using System.Reactive.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using static HandheldUpdateApp.UI.TerminalUpdater;
using NorleRo.Reactive;

namespace HandheldUpdateApp.UI.Structure;

public class ActivityTypes : AppScaffold
{
    [Parameter]
    public RenderFragment Updating { get; set; }

    [Parameter]
    public RenderFragment Backup { get; set; }

    [Parameter]
    public RenderFragment Restore { get; set; }

    protected override void DisplayHandler(AppQueries query)
    {
        if (query.Main.IsUpdating)
        {
            DisplayFragment(Updating, nameof(Updating));
        }
        else if (query.Main.IsBackingUp)
        {
            DisplayFragment(Backup, nameof(Backup));
        }
        else if (query.DeviceActivity.IsActive && query.Backups.IsRestore)
        {
            DisplayFragment(Restore, nameof(Restore));
        }
    }
}
