/*
 * Renders a parsed Markdown element sequence as HTML, one div per line. The elements are grouped
 * into lines, each ending at an element marked Terminated. Each element then becomes a span,
 * heading, spacer, separator or code block, chosen by its token kind. Elements with a LinkRef get
 * the "link" class and a click handler that passes the LinkRef to LinkHandler. Code elements go to
 * CodeBlock when a formatter is set and are otherwise split into plain lines.
 */
using FrontEnd.Razor.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections;
using System.Xml.Linq;
using NorleRo.Interfaces;
using static NorleRo.Parsers.CodeFormatting;
using NorleRo.Parsers.MD;
using NorleRo.Reactive;
using static NorleRo.Parsers.MD.Markdown;

namespace FrontEnd.Razor.Components;




public class MarkdownPage : ComponentView
{
    public MarkdownPage() : base("")
    {
    }

    [Parameter]
    [EditorRequired]
    public IEnumerable<Element>? File { get; set; }

    [Parameter]
    public Action<string> LinkHandler { get; set; } = _ => { };
    [Parameter]
    public Formatter? CodeFormater { get; set; }

    /// <summary>
    /// One rendered line: the elements up to and including a terminating element, plus a left
    /// indent in steps of 10 px.
    /// </summary>
    private class span
    {
        public int Padding { get; set; }
        public List<Element> Elements { get; set; } = new();

    }

    /// <summary>
    /// Lazily groups elements into lines: each element is added to the current line, and a
    /// Terminated element closes that line, yields it and starts a new one. Elements after the last
    /// Terminated one are never yielded, so a sequence with no terminator renders nothing. For
    /// example, Text, Text(terminated), Title1(terminated) yields two lines, the first with two
    /// elements and the second with one.
    /// </summary>
    private IEnumerable<span> spanMarkdown(IEnumerable<Element> elements)
    {
        span line = new();
        int outline = 0;
        foreach (Element r in elements)
        {
            if (r.Terminated)
            {
                line.Elements.Add(r);
                yield return line;
                // Holds the most recent heading level, 1 to 3, and keeps the old value for any
                // other kind.
                outline = (r.Kind == Markdown.Token.Title1) ? 1 : (r.Kind == Markdown.Token.Title2) ? 2 : (r.Kind == Markdown.Token.Title3) ? 3 : outline;
                line = new();

            }
            else
            {
                line.Elements.Add(r);
            }
        }
    }
    /// <summary>
    /// Counts every whitespace character in the string, tabs included, wherever it appears and not
    /// just at the start, so "\tA b" gives 2.
    /// </summary>
    private int countIndentations(string line)
    {
        int indentCount = 0;

        foreach (char ch in line)
        {
            if (ch == '\t')
            {
                indentCount++;
            }
            else if (char.IsWhiteSpace(ch))
            {
                indentCount++;
            }
        }

        return indentCount;
    }

    override protected void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        // Uses the runtime type name as a CSS class, so a subclass gets its own class name.
        __builder.AddAttribute(1, "class", this.GetType().Name + " block --oceanBreeze");
        {
            foreach (span span in spanMarkdown(File))
            {
                // A Padding of 2 gives "20px".
                string px = $"{span.Padding * 10}px";
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "textSpan");
                __builder.AddAttribute(5, "style", "padding-left: " + px);

                foreach (Element element in span.Elements)
                {
                    // Each element is added as its own RenderFragment built by
                    // displayMarkdownElement.
                    __builder.AddContent(7, displayMarkdownElement(element));
                }
                __builder.CloseElement();
            }



            __builder.CloseElement();
        }


    }

    /// <summary>
    /// Returns a fragment that emits markup for one element according to its Kind, and kinds not
    /// matched below emit nothing. Every text-bearing branch gets an onclick, which is an empty
    /// action when LinkRef is null. Those branches get the "link" class only when LinkRef is set.
    /// </summary>
    private RenderFragment displayMarkdownElement(Element element)
    {
        return (__builder) =>
        {
            string link = element.LinkRef == null ? "" : "link";
            Action handle = () => { };
            if (element.LinkRef != null)
            {
                handle = () => LinkHandler(element.LinkRef);

            }
            // Plain text goes in a span with the "text" class, while the highlight and quote kinds
            // below use their own class names in the same shape.
            if (element.Kind == Markdown.Token.Text)
            {

                __builder.OpenElement(8, "span");
                __builder.AddAttribute(9, "onclick", EventCallback.Factory.Create(this, handle));
                __builder.AddAttribute(10, "class", "text " + link);
                __builder.AddContent(12, element.Text);
                __builder.CloseElement();
                return;
            }


            if (element.Kind == Markdown.Token.Title1)
            {
                __builder.OpenElement(13, "h1");
                __builder.AddAttribute(14, "onclick", EventCallback.Factory.Create(this, handle));
                __builder.AddAttribute(15, "class", link);
                __builder.AddContent(17, element.Text);
                __builder.CloseElement();
                return;
            }
            if (element.Kind == Markdown.Token.Title2)
            {
                __builder.OpenElement(18, "h2");
                __builder.AddAttribute(19, "onclick", EventCallback.Factory.Create(this, handle));
                __builder.AddAttribute(20, "class", link);
                __builder.AddContent(22, element.Text);
                __builder.CloseElement();
                return;
            }
            if (element.Kind == Markdown.Token.Title3)
            {
                __builder.OpenElement(23, "h3");
                __builder.AddAttribute(24, "onclick", EventCallback.Factory.Create(this, handle));
                __builder.AddAttribute(25, "class", link);
                __builder.AddContent(27, element.Text);
                __builder.CloseElement();
                return;
            }
            if (element.Kind == Markdown.Token.Hightlight1)
            {
                __builder.OpenElement(28, "span");
                __builder.AddAttribute(29, "onclick", EventCallback.Factory.Create(this, handle));
                __builder.AddAttribute(30, "class", "hightlight1 " + link);
                __builder.AddContent(32, element.Text);
                __builder.CloseElement();
                return;
            }
            if (element.Kind == Markdown.Token.Hightlight2)
            {
                __builder.OpenElement(33, "span");
                __builder.AddAttribute(34, "onclick", EventCallback.Factory.Create(this, handle));
                __builder.AddAttribute(35, "class", "hightlight2 " + link);
                __builder.AddContent(37, element.Text);
                __builder.CloseElement();
                return;
            }
            if (element.Kind == Markdown.Token.Quote)
            {
                __builder.OpenElement(38, "span");
                __builder.AddAttribute(39, "onclick", EventCallback.Factory.Create(this, handle));
                __builder.AddAttribute(40, "class", "quote " + link);
                __builder.AddContent(42, element.Text);
                __builder.CloseElement();
                return;
            }
            // NewLine and Line emit fixed empty divs styled by CSS instead of the element text.
            if (element.Kind == Markdown.Token.NewLine)
            {
                __builder.AddMarkupContent(43, "<div class=\"spacing\" ></div>");
                return;
            }
            if (element.Kind == Markdown.Token.Line)
            {
                __builder.AddMarkupContent(44, "<div class=\"seperator\" ></div>");
                return;
            }
            if (element.Kind == Markdown.Token.Code)
            {
                // Only a Markdown.Code instance with a formatter set goes through CodeBlock,
                // formatted from its Block with the Solarized theme. Anything else falls back to
                // the plain rendering below.
                if (element is Markdown.Code code && CodeFormater != null)
                {
                    __builder.OpenComponent<CodeBlock>(45);
                    __builder.AddComponentParameter(46, "Source", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Block>(CodeFormater.FormatSource(code.Block)));
                    __builder.AddComponentParameter(47, "Theme", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<CodeBlock.theme>(CodeBlock.theme.Solarized));
                    __builder.CloseComponent();
                    return;
                }
                // Splits on "\n" only, so each line becomes one codeLine span, and "a\nb" gives
                // two spans.
                string[] lines = element.Text.Split("\n");

                __builder.OpenElement(48, "div");
                __builder.AddAttribute(49, "class", "codeBlock");

                foreach (var line in lines)
                {
                    __builder.OpenElement(51, "span");
                    __builder.AddAttribute(52, "class", "codeLine");
                    __builder.AddContent(54, line);
                    __builder.CloseElement();
                }
                __builder.CloseElement();

                return;
            }
            return;
        };

    }


}
