/*
 * Renders a fixed placeholder page inside AppLayout as static markup. A container holds a main
 * area with a header and an aside, an empty section, a footer and a nav.
 */
using Microsoft.AspNetCore.Components.Web;

namespace FrontEnd.Razor.Components;
public class Playground : ComponentBase {
    protected override void BuildRenderTree (RenderTreeBuilder __builder) {
        __builder.OpenComponent(0, typeof(AppLayout));
        __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
            __builder2.AddMarkupContent(2, "<div class=\"container\"><main><header>Device</header>\r\n\t\t<aside>info</aside></main>\r\n\t\t<section></section>\r\n\t\t<footer>\r\n\t\t\tDownload\r\n\t\t</footer>\r\n\t\t<nav>\r\n\t\t\tBrowser\r\n\t\t</nav></div>");
        }));
        __builder.CloseComponent();
    }
}
