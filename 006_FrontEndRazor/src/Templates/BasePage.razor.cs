/*
 * Page that passes an empty string to ComponentView's constructor and renders AppLayout, whose
 * child content is only an empty h1 carrying a scope attribute.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace FrontEnd.Razor.Templates
{
    public class BasePage : FrontEnd.Razor.Base.ComponentView
    {
        public BasePage() : base("")
        {
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<FrontEnd.Razor.Components.AppLayout>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(2, "<h1 b-dmk8rzygeo></h1>")));
            builder.CloseComponent();
        }
    }
}
