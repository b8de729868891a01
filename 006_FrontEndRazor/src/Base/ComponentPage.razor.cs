using Microsoft.AspNetCore.Components;

namespace FrontEnd.Razor.Base;



/// <summary>
/// e.g. in a css object-container we are targeting this ElementRef to make changes
/// to the internal object css class 
/// </summary>
public class ComponentPage : ComponentBase {


    /// <summary>
    /// executed parallely to JS renderer. — the reference is only guaranteed between Post-Render and Dispose. Unlike UIPage
    /// onalive of component
    /// </summary>
    protected override void OnAfterRender (bool firstRender) {
        base.OnAfterRender(firstRender);
        // Reports only on the first render and only after reference has been set, so each page
        // triggers its alive callbacks once.
        if (firstRender && reference is not null)
            AliveCallbacks.Report(reference);
    }


    protected ComponentView? reference;

}
