/*
 * Shows content inside an Overlay and closes it when a result arrives for its key. Any code can
 * call the static Notify with a key and a Result, and each dialog listening on that key hides,
 * passes the Result to its callback and stops listening. Showing sets the content and renders
 * twice, so the box class moves from no suffix to "--shown". Hiding reverses that, with a 50 ms
 * pause before the content is dropped.
 */
using FrontEnd.Razor.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using NorleRo.Interfaces;
using NorleRo.Reactive;

namespace FrontEnd.Razor.Components;

public class DialogBox : ComponentView {

    public DialogBox() : base("") {
    }

    protected virtual DialogBox Container { get; }
    protected ICompletable<Result>? result { get; set; }


    public static void Notify(string key, Result result) {
        results.OnNext((key, result));
    }

    /// <summary>
    /// Static, so one stream is shared by every DialogBox instance, and Notify reaches whichever
    /// dialogs subscribed with a matching key.
    /// </summary>
    private static Subject<(string key, Result result)> results = new();

    private IDisposable? resultSubscription;
    public virtual void Show(RenderFragment content, Action<Result> onResult, string subscriptionKey) {
        var hide = new Signal();
        resultSubscription = results.Subscribe(((string key, Result result) p) => {
            if (p.key == subscriptionKey) {
                // Hide is signalled before onResult runs, so the closing transition has already
                // started when the caller gets the result. The subscription is then disposed, so a
                // later Notify with the same key is ignored by this dialog.
                hide.Notify();
                onResult(p.result);
                InvokeAsync(NotifyChanged);
                resultSubscription?.Dispose();
            }
        });

        Show(content, hide);
    }


    override protected void OnAfterRender(bool firstRender) {
        base.OnAfterRender(firstRender);
        if (firstRender && ChildContent != null) {
            // Content given inline opens on the first render and uses the Key parameter, or "hi"
            // when no key is set. Notify with that key closes it and reports to OnResult.
            Show(ChildContent, OnResult, string.IsNullOrEmpty(Key) ? "hi" : Key);
        }
    }

    public enum Result {
        OK,
        Cancel,
        Abort
    }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    [Parameter]
    public string Key { get; set; } = "";
    [Parameter]
    public Action<Result> OnResult { get; set; } = _ => { };
    private RenderFragment? content { get; set; }

    private bool hasContent => ChildContent != null || content != null;

    private bool transition = true;
    public virtual void Show(RenderFragment content, ISignal hideAgain) {
        // A null content falls back to ChildContent.
        this.content = content ?? ChildContent;

        isVisible = true;
        transition = true;
        InvokeAsync(NotifyChanged);
        // The first render has transition true and the plain class. A background task then renders
        // again with transition false and the "--shown" class, so a CSS transition can run between
        // the two.
        Task.Run(async () => {
            transition = false;
            await InvokeAsync(NotifyChanged);
        });
        hideAgain.Subscribe(async () => {
            transition = true;
            await InvokeAsync(NotifyChanged);
            // The 50 ms wait lets the class without "--shown" render before the content and
            // visibility are cleared.
            await Task.Delay(50);
            ChildContent = null;
            transition = false;
            isVisible = false;
            await InvokeAsync(NotifyChanged);
        }, "Show");
    }

    override protected void BuildRenderTree(RenderTreeBuilder __builder) {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "color");
        __builder.OpenComponent<Overlay>(3);
        // Passed as a function so Overlay reads the current isVisible on each of its own renders,
        // not the value from when this tree was built.
        __builder.AddComponentParameter(4, "IsShowing", new Func<bool>(() => isVisible));
        __builder.AddAttribute(5, "ChildContent", new RenderFragment(__builder2 => {
            if (hasContent) {
                string shown = transition ? "" : "--shown";
                __builder2.OpenElement(6, "div");
                __builder2.AddAttribute(7, "class", "MessageBox layout transition " + shown);
                __builder2.AddContent(9, content);
                __builder2.CloseElement();
            }
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
    }

    private bool isVisible;
}
