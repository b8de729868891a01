/*
 * Base scaffold that gives subclasses the injected AppState's queries and uses the state's Changed
 * signal as the change event. It routes the parameterless DisplayHandler to a virtual overload
 * that receives the current queries.
 */
using System.Reactive.Linq;
using Fronend.Modules;
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using static HandheldUpdateApp.Domain.AppHandles;
using Microsoft.AspNetCore.Components;
using static HandheldUpdateApp.UI.TerminalUpdater;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace HandheldUpdateApp.UI.Structure;

public class AppScaffold : Scaffold
{
    protected AppQueries query => appstate.Query;

    [Inject]
    protected AppState appstate { get; set; }

    protected override ISignal ChangedEvent => appstate.Value.Changed;

    protected virtual void DisplayHandler(AppQueries query)
    {
    }

    protected override void OnInit()
    {
        base.OnInit();
    }

    /// <summary>
    /// This is sealed so subclasses override the query overload instead; query is read again from
    /// appstate on every call.
    /// </summary>
    protected sealed override void DisplayHandler()
    {
        DisplayHandler(query);
    }
}
