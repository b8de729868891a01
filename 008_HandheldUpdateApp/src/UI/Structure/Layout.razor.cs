/*
 * Main layout that renders an about overlay, a DialogBox and a Snackbar around a header and the
 * child content. The two containers' references are captured into AppDialog.Instance and
 * AppSnackBar.Instance, which is how those components elsewhere reach them, so neither can show
 * anything until this layout has rendered. The overlay's visibility is held in aboutvisible: the
 * info icon sets it, and closeAbout clears it and requests a re-render.
 */
using System;
using System.Threading.Tasks;
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using static HandheldUpdateApp.Domain.AppHandles;
using HandheldUpdateApp.UI.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using static HandheldUpdateApp.UI.TerminalUpdater;

namespace HandheldUpdateApp.UI.Structure;

public class Layout : ComponentView
{

    [Parameter] public RenderFragment ChildContent { get; set; }

    [Inject] private AppState state { get; set; }

    /// <summary>
    /// Shorthand for the binding held inside the injected AppState.
    /// </summary>
    private Binding State => state.Value;

    private bool ongoingRetry => state.Query.DeviceActivity.IsRetrying;

    private bool abortClicked;

    private bool aboutvisible = false;

    public Layout() : base("")
    {
    }

    /// <summary>
    /// Clears abortClicked after a 4000 ms delay without blocking the caller; as async void, it
    /// cannot be awaited, and its exceptions do not reach the caller.
    /// </summary>
    private async void resetState()
    {
        await Task.Delay(4000);
        abortClicked = false;
    }

    private void closeAbout()
    {
        aboutvisible = false;

        // Requests a re-render so the overlay sees the cleared flag; otherwise the overlay would
        // stay open until some other change redraws it.
        NotifyChanged();
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<Overlay>(0);
        // IsShowing is passed as a function, so the overlay reads the current aboutvisible each
        // time it asks, rather than a value fixed when the layout rendered.
        __builder.AddComponentParameter(1, "IsShowing", new Func<bool>(() => aboutvisible));
        __builder.AddComponentParameter(2, "CloseClick", new Action(closeAbout));
        __builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<AboutPageUI>(4);
            content.AddComponentParameter(5, "CloseClick", new Action(closeAbout));
            content.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.AddMarkupContent(6, "\r\n");

        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "MainLayout");
        __builder.AddAttribute(9, "b-enhub0tje6");

        __builder.OpenComponent<DialogBox>(10);
        // The captured reference becomes the static container that every AppDialog forwards its
        // content to.
        __builder.AddComponentReferenceCapture(11, value => AppDialog.Instance = (DialogBox)value);
        __builder.CloseComponent();
        __builder.AddMarkupContent(12, "\r\n\r\n        ");

        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "class", "app");
        __builder.AddAttribute(15, "b-enhub0tje6");

        __builder.OpenElement(16, "div");
        __builder.AddAttribute(17, "class", "header");
        __builder.AddAttribute(18, "b-enhub0tje6");
        __builder.AddMarkupContent(19, "<h4 b-enhub0tje6>Synenex Aerospace</h4>\r\n                ");
        __builder.AddMarkupContent(20, "<p b-enhub0tje6>Terminal Firmware Update</p>\r\n                ");
        __builder.OpenElement(21, "span");
        // Clicking the info icon only sets the flag that IsShowing returns to the overlay.
        __builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() =>
        {
            aboutvisible = true;
        })));
        __builder.AddAttribute(23, "class", "mdi mdi-information-outline");
        __builder.AddAttribute(24, "b-enhub0tje6");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(25, "\r\n\r\n            ");

        __builder.OpenElement(26, "div");
        __builder.AddAttribute(27, "class", "content");
        __builder.AddAttribute(28, "b-enhub0tje6");
        __builder.OpenElement(29, "content");
        __builder.AddAttribute(30, "b-enhub0tje6");
        // Page content is placed inside the content element, below the header and between the
        // dialog and the snackbar.
        __builder.AddContent(31, ChildContent);
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.CloseElement();
        __builder.AddMarkupContent(32, "\r\n\r\n        ");

        __builder.OpenComponent<Snackbar>(33);
        // Storing this reference is what makes AppSnackBar.Visible and AppSnackBar.Hide work,
        // since both check Instance.
        __builder.AddComponentReferenceCapture(34, value => AppSnackBar.Instance = (Snackbar)value);
        __builder.CloseComponent();

        __builder.CloseElement();
    }

}
