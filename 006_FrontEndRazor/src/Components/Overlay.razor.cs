/*
 * Draws a backdrop and a content wrapper while IsShowing returns true, and animates showing and
 * hiding by toggling the "--shown" class. Visibility is recomputed from IsShowing on every render
 * and mirrored into the Visibility changeable. On each change, a background task waits 50 ms,
 * clears the transition flag and re-renders. When hiding, the markup stays rendered until that
 * task clears previous.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Runtime.CompilerServices;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace FrontEnd.Razor.Components;

public class Overlay : Base.ComponentView
{
    public Overlay() : base("")
    {
    }

    public ICanChange<bool> Visibility { get { return visiblility; } }
    private Changeable<bool> visiblility = new(false);
    private bool transition = false;
    private bool previous = false;
    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public Action? CloseClick { get; set; }

    [Parameter]
    public Func<bool> IsShowing { get; set; } = () => false;


    /// <summary>
    /// Evaluated on each render, so rendering itself updates state and may start the timed
    /// re-render.
    /// </summary>
    bool display => checkVisibility();
    private void maybeClose()
    {
        CloseClick?.Invoke();
    }

    override protected void BuildRenderTree(RenderTreeBuilder __builder)
    {
        if (display)
        {
            string shown = transition ? "" : "--shown";
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "wrapper");
            __builder.OpenElement(3, "div");
            // Only the backdrop div raises CloseClick, since the content div is a sibling and its
            // clicks do not reach this handler.
            __builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, maybeClose));
            __builder.AddAttribute(5, "class", "overlay Overlay " + shown);
            // Passes the 100 ms duration to CSS as the --duration custom property.
            __builder.AddAttribute(6, "style", "--duration: " + durationStyle);
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\r\n        ");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "content");
            __builder.AddContent(12, ChildContent);
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }



    const int duration = 100;
    string durationStyle => $"{duration}ms";

    /// <summary>
    /// When showing after being hidden, transition is set and then cleared 50 ms later. When
    /// hiding, the method returns true while previous is still true, so the backdrop renders
    /// without "--shown". The delayed task then sets previous false and re-renders, and that render
    /// returns false and removes the markup.
    /// </summary>
    bool checkVisibility()
    {
        bool isVisible = IsShowing();

        if(visiblility.Value != isVisible) {
            visiblility.Value = isVisible;
        }

        if (isVisible && isVisible != previous)
        {
            previous = isVisible;
            transition = true;
            Task.Run( async () =>
            {
                await Task.Delay(50);
                transition = false;
                await InvokeAsync(NotifyChanged);
            });
        }
        else if (!isVisible && isVisible != previous)
        {
            transition = true;
            Task.Run(async () =>
            {
                await Task.Delay(50);
                transition = false;
                previous = false;
                await InvokeAsync(NotifyChanged);
            });
            return true;


        }
        return isVisible;

    }
}
