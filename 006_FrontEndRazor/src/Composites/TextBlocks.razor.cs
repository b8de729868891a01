/*
 * Base for text components that render whatever fragment Content produces; it also supplies
 * _userMessage to turn tokens into one paragraph. Content is a delegate called on every render, so
 * a subclass can assign it in its constructor and still read parameters that are set later.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using static FrontEnd.Razor.Composites.UserMessage;

namespace FrontEnd.Razor.Composites;

public class TextBlocks : Base.ComponentView
{
    #region Binding
    [Parameter] public string Class { get; set; } = "";
    #endregion

    public TextBlocks() : base("")
    {
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
       
        __builder.AddContent(0, Content());
    }


    protected virtual Func<RenderFragment> Content { get; set; } = () => __builder => { };


    /// <summary>
    /// Each line token becomes a span and each list a ul with one li per item, while any other
    /// token, linebreak included, becomes a br; all of them sit inside a p that carries the Class
    /// parameter.
    /// </summary>
    protected RenderFragment _userMessage(token[] message)
    {
        return __builder =>
        {
            __builder.OpenElement(1, "p");
            __builder.AddAttribute(2, "class", Class);

            foreach (var text in message)
            {
                if (text is token.line line)
                {
                    __builder.OpenElement(3, "span");
                    __builder.AddContent(4, line.Text);
                    __builder.CloseElement();
                }
                else if (text is token.list list)
                {
                    __builder.OpenElement(5, "ul");
                    foreach (var item in list.Items)
                    {
                        __builder.OpenElement(6, "li");
                        __builder.AddContent(7, item);
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                }
                else
                {
                    __builder.AddMarkupContent(8, "<br>");
                }
            }

            __builder.CloseElement();
        };
    }
}
