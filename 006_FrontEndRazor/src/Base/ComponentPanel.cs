using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;


namespace FrontEnd.Razor.Base;



/// <summary>
/// should not have a CSS since this is a panel of component. 
/// You can still have a *.razor.css, but it is irrelevant
/// </summary>
public class ComponentPanel : ComponentBase {


    /// <summary>
    /// Builds a new fragment on every read.
    /// </summary>
    public RenderFragment Build => BuildFragment();

    protected virtual RenderFragment BuildFragment () {
        return (panelInterior) => { };
    }

    /// <summary>
    /// Sealed so panels supply their markup only through BuildFragment.
    /// </summary>
    protected sealed override void BuildRenderTree (RenderTreeBuilder builder) {
        BuildFragment()(builder);
        base.BuildRenderTree(builder);
    }


}
