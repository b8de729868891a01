/*
 * Root layout that sets the document title through PageTitle and then renders the routed page's
 * Body below it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace FrontEnd.Razor.WebApp.Components
{
    public class MainLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            // Whatever page renders in Body, the title stays the same because it is set here.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Data Backup Server")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");
            builder.AddContent(4, Body);
        }
    }
}
