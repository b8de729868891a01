/*
 * A layout component that renders only its ChildContent, without any wrapping markup.
 */
namespace FrontEnd.Razor.Components;

public class AppLayout : ComponentBase {


    [Parameter] public RenderFragment? ChildContent { get; set; }

    protected override void BuildRenderTree (RenderTreeBuilder __builder) {
        __builder.AddContent(0, ChildContent);
    }
}
