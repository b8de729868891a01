/*
 * A snackbar that either forwards Show and Hide to a Container supplied by a subclass or manages
 * its own visibility. Show can swap in new content and makes it visible. Hide first renders a
 * hiding state, then clears it after one second unless another Show or Hide happened meanwhile.
 */
using FrontEnd.Razor.Base;

namespace FrontEnd.Razor.Components;


public class Snackbar : ComponentView, ISnackbar {


    protected virtual ISnackbar? Container { get; }


    public bool isShown { get; private set; }
    bool isHiding;
    int hideVersion;

    public void Show (RenderFragment? Fragment = null) {
        if (Container is not null) { Container.Show(Fragment); return; }
        if (Fragment is not null) ChildContent = Fragment;
        hideVersion++;
        isHiding = false;
        isShown = true;
        NotifyChanged();
    }

    public void Hide () {
        if (Container is not null) { Container.Hide(); return; }
        isShown = false;
        isHiding = true;
        // hideVersion counts Show and Hide calls. For example, if a Show raises it from 3 to 4,
        // the timer that captured 3 returns without touching the state.
        var version = ++hideVersion;
        NotifyChanged();
        Task.Run(async () => {
            await Task.Delay(1000);
            if (version != hideVersion) return;
            isHiding = false;
            NotifyChanged();
        });
    }

    protected override void BuildRenderTree (RenderTreeBuilder __builder) {
        if (ChildContent is not null) 
            if (isShown || isHiding) {
                var display = isHiding ? "--isHiding" : "--isDisplayed";
                var direction = ShowTop ? "--fromTop" : "--fromBottom";
                __builder.OpenElement(0, "div");
                __builder.AddAttribute(1, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => Hide()));
                __builder.AddAttribute(2, "class", "snackbar " + direction + " " + display);
                __builder.AddContent(4, ChildContent);
                __builder.CloseElement();
        }
    }


    [Parameter] public RenderFragment? ChildContent { get; set; }
    [Parameter] public bool ShowTop { get; set; }

}
