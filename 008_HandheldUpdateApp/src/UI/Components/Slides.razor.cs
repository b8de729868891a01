/*
 * Code-behind for a Razor component whose Presentation parameter selects one of the mode screens,
 * using an injected backup handle and device state read through appstate.
 */
using Microsoft.AspNetCore.Components;
using AppQueries = HandheldUpdateApp.UI.AppQueries;
using static HandheldUpdateApp.Classes.TerminalQuery;

namespace HandheldUpdateApp.UI.Components;
public partial class Slides
{
    Boolean clickedEmergencyBackup;
    Boolean timerDone;

    [Inject] Domain.AppHandles.CollarBackup Backup { get; set; }
    AppQueries.device deviceQuery => appstate.Query.DeviceState;



    [Parameter] public mode Presentation { get; set; }
    /// <summary>
    /// The empty default lets the component invoke it without a null check.
    /// </summary>
    [Parameter] public Action ClickHandler { get; set; } = () => { };

    /// <summary>
    /// Builds a new resolver on each call from the current appstate.Value.
    /// </summary>
    ActivityResolver getResolver() => new(appstate.Value);

    public enum mode
    {
        EmergencyBackup,
        RecoverSlides,
        RecoverOptions,
        EmergencyRecover,
        UpdateDone,
        BootloaderInstruction,
        FirmwareInstruction,
        BootloaderInstruction_dimmed
    }
}
