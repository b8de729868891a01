/*
 * Base for the debug simulations: static flags shared by all of them, the injected app state, and
 * shortcuts to its binding value and queries.
 */
using HandheldUpdateApp.Domain;
using static HandheldUpdateApp.Domain.AppHandles;
using HandheldUpdateApp.UI;
using static HandheldUpdateApp.UI.TerminalUpdater;
using Microsoft.AspNetCore.Components;

namespace HandheldUpdateApp.Modules.Debugging;

internal class DebugSimulation : TerminalUpdaterModule
{
    public static bool IsSimulated;
    public static bool SimulateDevice;

    [Inject] protected AppState appState { get; set; }

    protected Binding state => appState.Value;
    protected AppQueries query => appState.Query;
}
