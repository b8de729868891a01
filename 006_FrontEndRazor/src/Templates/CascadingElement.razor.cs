/*
 * Cascading component with an empty render tree, so it draws no markup itself.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace FrontEnd.Razor.Templates
{
    public class CascadingElement : FrontEnd.Razor.Base.CascadingComponent
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }
    }
}
