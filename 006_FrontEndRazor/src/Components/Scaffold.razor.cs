/*
 * An abstract view that renders whichever fragment a subclass last chose through DisplayFragment.
 * At init it subscribes to ChangedEvent and calls DisplayHandler at once and again on each signal,
 * so subclasses choose their fragment there. Dispose ends the subscription. Each parameter update
 * test-runs the current fragment into a throwaway builder; if that throws, an error span is
 * rendered instead.
 */
using NorleRo.CleanUp;
using NorleRo.Extensions;
using NorleRo.Generics;
using NorleRo.Reactive;
using FrontEnd.Razor.Base;

namespace FrontEnd.Razor.Components;

public abstract class Scaffold : ComponentView, NorleRo.Interfaces.IHasName {

    protected abstract ISignal ChangedEvent { get; }

    [Parameter] public string Name { get; set; } = nameof(Scaffold);
    [Parameter] public string CSS { get; set; } = "";

    private RenderFragment? currentFragment;
    private IDisposable changedEvent = Disposables.DoNothing;

    private bool canRender = true;


    public Scaffold() : base () { 
        Name = this.GetType().Name;
    }

    protected virtual void DisplayHandler() { }

    /// <summary>
    /// The subscription is kept in changedEvent so Dispose can release it. The direct call after it
    /// sets the first fragment without waiting for a signal.
    /// </summary>
    protected override void OnInit () {
        changedEvent = ChangedEvent.Subscribe(() => {
            DisplayHandler();
        }, nameof(OnInit));
        DisplayHandler();
    }

    public override void Dispose () {
        changedEvent.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Sealing these hooks leaves OnInit and DisplayHandler as the points subclasses can override.
    /// </summary>
    protected sealed override void OnAfterRender (bool firstRender) {
        base.OnAfterRender(firstRender);
    }
    protected sealed override async Task OnInitializedAsync () {
        await base.OnInitializedAsync();
    }


    protected sealed override async Task OnParametersSetAsync () {
        await base.OnParametersSetAsync();
    }

    protected override void BuildRenderTree (RenderTreeBuilder __builder) {
        if (canRender) {
            __builder.AddContent(0, currentFragment);
        } else {
            __builder.OpenElement(1, "span");
            __builder.AddContent(3, "Render Error in ");
            __builder.AddContent(4, this.GetType().Name);
            __builder.CloseElement();
        }
    }

    /// <summary>
    /// canRender is reset before the trial run, so a fragment that failed once can recover on a
    /// later update; the trial builder's output is discarded.
    /// </summary>
    protected sealed override void OnParametersSet () {
        base.OnParametersSet();
        try {
            canRender = true;
            currentFragment?.Invoke(new RenderTreeBuilder());
        }
        catch (System.Exception) {
            canRender = false;
        }
    }



    /// <summary>
    /// since this is used for rapid-prototyping we need the string version of the fragment name
    /// </summary>
    protected void DisplayFragment (RenderFragment fragment, [System.Runtime.CompilerServices.CallerArgumentExpression ("fragment")] string name = "") {
        canRender = true;
        // The outer div's class is Name plus CSS. The inner div's class is the caller's argument
        // text, so DisplayFragment(Loading) gives "Loading". A null fragment shows Name and
        // "Undefined State" followed by that text.
        currentFragment = (__builder) => {

            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", Name + " " + CSS);
            if (fragment is not null) {
                __builder.OpenElement(8, "div");
                __builder.AddAttribute(9, "class", name);
                __builder.AddContent(11, fragment);
                __builder.CloseElement();
            } else {
                __builder.OpenElement(12, "h1");
                __builder.AddContent(14, Name);
                __builder.AddContent(15, " Undefined State ");
                __builder.AddContent(16, name);
                __builder.CloseElement();
            }
            __builder.CloseElement();
        };
    }

}
