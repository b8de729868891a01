/*
 * Base Razor component that wires itself to a ComponentBinding found by reflection and re-renders
 * when that binding changes. OnInitialized reads the binding, subscribes to it, runs the subclass
 * hook OnInit, then informs AppTree when it is enabled. The first OnAfterRender reads the binding
 * again, passes the component to AliveCallback and informs AppTree. Every later render subscribes
 * to the binding once more. Dispose clears the three subscription holders and the composite filled
 * through AddDisposable.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Reflexion;

namespace FrontEnd.Razor.Base;

public class ComponentView : ComponentBase, IRazorComponent, ICleanUp, ICanChange
{
    #region static
    public static Action<IRazorComponent> AliveCallback => AliveCallbacks.Report;
    public static ComponentTree AppTree { get; set; } = new();

    private readonly UniqueDisposable EventSubscription = new();
    private readonly UniqueDisposable stateSubscription = new();
    private readonly UniqueDisposable bindingevent = new();

    #endregion

    /// <summary>
    /// The compiler fills name with the caller's member name, but the value is not stored or used.
    /// </summary>
    public ComponentView([CallerMemberName] string name = "")
    {
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        base.BuildRenderTree(builder);
    }

    /// <summary>
    /// All given disposables are collected into one value held by EventSubscription, which Dispose
    /// clears.
    /// </summary>
    protected void SetEvents(params IDisposable[] events)
    {
        EventSubscription!.Value = Disposables.Collect(events);
    }

    public void SetState(ComponentBinding binding)
    {
        // Clearing before the null check means that passing null drops any earlier subscription
        // and leaves none.
        stateSubscription.Clear();
        if (binding == null) return;
        
        stateSubscription.Value = binding.Changed!.Subscribe(NotifyChanged, "SetState");
    }

    /// <summary>
    /// Listeners of Changed are signalled first, then StateHasChanged is queued through InvokeAsync
    /// so it runs on the renderer's dispatcher.
    /// </summary>
    public void NotifyChanged()
    {
        changedSignal.Notify();
        InvokeAsync(StateHasChanged);
    }

    public ComponentBinding? ComponentBinding { get; private set; }

    protected virtual void OnInit() { }

    protected override void OnAfterRender(bool firstRender)
    {
        if (firstRender)
        {
            // Reading the property again here picks up a binding value assigned after
            // OnInitialized and subscribes to it again.
            setBinding();

            AliveCallback(this);

            if (AppTree.Enabled)
                AppTree.OnAfterRender(this);
        }

        // This runs after every render, not only the first, so bindingevent is given a new
        // subscription each time.
        if (ComponentBinding != null)
            bindingevent.Value = ComponentBinding.Changed.Subscribe(() => InvokeAsync(StateHasChanged), "OnAfterRender");
    }

    /// <summary>
    /// Sealed so that subclasses use OnInit, which runs after the binding is set and before
    /// AppTree.OnInit.
    /// </summary>
    protected sealed override void OnInitialized()
    {
        setBinding();

        OnInit();

        if (AppTree.Enabled)
            AppTree.OnInit(this);
    }

    private void setBinding()
    {
        // Only the first instance property of type ComponentBinding is used; with none,
        // ComponentBinding keeps its earlier value.
        var property = GetType().GetProperties<ComponentBinding>(BindingFlagsSlim.Instance).FirstOrDefault();
        if (property == null) return;
        // A null or non-ComponentBinding value becomes null, and SetState then just clears the
        // subscription.
        ComponentBinding = property.GetValue(this) as ComponentBinding;

        SetState(ComponentBinding);
    }

    private readonly DisposableComposite _cleanup = new();

    /// <summary>
    /// Releases disposables added through AddDisposable along with state, binding and event subscriptions.
    /// </summary>
    public virtual void Dispose()
    {
        if (AppTree.Enabled)
            AppTree.OnDispose(this);
        stateSubscription.Clear();
        bindingevent.Clear();
        EventSubscription.Clear();
        _cleanup.Dispose();
    }

    public void AddDisposable(IDisposable disposable)
    {
        _cleanup.Add(disposable);
    }

    private readonly Signal changedSignal = new();
    public ISignal Changed => changedSignal;
}
