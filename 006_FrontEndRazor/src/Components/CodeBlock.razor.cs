/*
 * Renders a tokenized code block as nested HTML, with one span per line and one div per token, and
 * CSS classes that select the theme and each token's kind.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using static NorleRo.Parsers.CodeFormatting;
using static FrontEnd.Razor.Base.ComponentView;

namespace FrontEnd.Razor.Components;
public class CodeBlock : FrontEnd.Razor.Base.ComponentView
{
    public enum theme { LightBlue, Dark, Solarized }

    #region Binding
    [Parameter][EditorRequired] public Block Source { get; set; } = 
        new Block(Array.Empty<Line>());

    [Parameter] public theme Theme { get; set; }
    #endregion

    public CodeBlock() : base("")
    {
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // With Theme set to Dark this yields the class "CodeBlock codeblock theme Dark", so the
        // enum name itself becomes the theme class.
        __builder.AddAttribute(1, "class", $"{this.GetType().Name} codeblock theme {Theme.ToString()}");
        foreach (var line in Source.Lines)
        {
            __builder.OpenElement(3, "span");
            __builder.AddAttribute(4, "class", $"codeline");
            foreach (var item in line.Tokens)
            {
                __builder.OpenElement(6, "div");
                // The token's Kind text becomes a second class next to token, so per-kind styling
                // lives entirely in CSS.
                __builder.AddAttribute(7, "class", $"token {item.Kind.ToString()}");
                __builder.AddContent(9, item.Value);
                __builder.CloseElement();
            }

            __builder.CloseElement();
        }
        __builder.CloseElement();

    }
}
