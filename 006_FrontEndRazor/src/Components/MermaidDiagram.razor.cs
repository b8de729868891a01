using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace FrontEnd.Razor.Components;

/// <summary>
/// Renders Content in a "mermaid" div and defines the loader helpers as global window functions
/// through JS interop after the first render.
/// </summary>
public class MermaidDiagram : ComponentBase
{
    private bool _mermaidLoaded = false;


    static string comppp = "graph LR\r\nA --> B\r\nB --> C";

    private const string LoaderScript = "\r\n    window.loadScript = (src) => {\r\n        return new Promise((resolve, reject) => {\r\n            if (document.querySelector(`script[src=\"${src}\"]`)) {\r\n                resolve(); // Already loaded\r\n                return;\r\n            }\r\n\r\n            const script = document.createElement('script');\r\n            script.src = src;\r\n            script.onload = resolve;\r\n            script.onerror = reject;\r\n            document.head.appendChild(script);\r\n        });\r\n    };\r\n\r\n    window.initMermaid = () => {\r\n        if (!window.mermaid) {\r\n            console.error(\"Mermaid not loaded.\");\r\n            return;\r\n        }\r\n        window.mermaid.initialize({ startOnLoad: false });\r\n        window.mermaid.init(undefined, document.querySelectorAll(\".mermaid\"));\r\n    };\r\n";

    override protected void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "MairmaidDiagram mermaid");
        __builder.AddContent(3, Content);
        __builder.CloseElement();
        __builder.AddMarkupContent(4, "\r\n\r\n\r\n\r\n");
        // loadScript resolves at once if a script tag with the same src already exists, so the
        // script is added to the page only once. initMermaid renders every ".mermaid" element on
        // the page, not just this component.
        __builder.AddMarkupContent(5, "<script>" + LoaderScript + "</script>");


    }

    [Parameter, EditorRequired]
    public string Content { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }
    /// <summary>
    /// Runs only after the first render, so the diagram div is already in the DOM; the helpers are
    /// defined here first. Later changes to Content are not re-rendered by this method.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            // The charting script must finish loading before initMermaid, which otherwise logs an
            // error and returns.
            await JSRuntime.InvokeVoidAsync("eval", LoaderScript);
            await JSRuntime.InvokeVoidAsync("loadScript", "https://cdn.jsdelivr.net/npm/mermaid@10.4.0/dist/mermaid.min.js");
            await JSRuntime.InvokeVoidAsync("initMermaid");
        }
    }

    private async Task RenderDiagram()
    {
        // Nothing sets _mermaidLoaded to true, so this method does nothing.
        if (_mermaidLoaded)
        {
            await JSRuntime.InvokeVoidAsync("initMermaid");
        }
    }
}
