/*
 * Two debug modules. The non-generic DebugModule opens the dev tools window after the form's
 * DevToolsHook completes, but only when both RunOnRelease and LaunchDevWindow are true. The
 * generic subclass acts on the first component initialization while LaunchSimulationWindow is set,
 * and queries once for a TDebugComponent. In that query's callback it passes the binding to its
 * own two OnBindingInitialized overloads. It then passes the binding to each simulation and
 * watcher handler, matched by the handler interfaces each one implements. The running flag limits
 * the query to once per module instance.
 */
using Fronend.Modules;
using FrontEnd.Modules.Classes;
using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;
using NorleRo.Interfaces;
using NorleRo.Frontend;

namespace FrontEnd.Modules.Classes;

public abstract class DebugModule<TDebugComponent, TAppBinding> : DebugModule, IDebugHandler<TDebugComponent, TAppBinding>, IDebugHandler<TAppBinding>
    where TDebugComponent : ComponentView // The window in which the debug information is shown. 
    where TAppBinding : ComponentBinding // Current Frontend binding with all elements
{
    bool running;

    protected abstract TAppBinding binding { get; }  

    protected virtual IDebugHandler[] Simulation { get; } = [];

    protected virtual IDebugHandler[] Watchers { get; } = [];
    /// <summary>
    /// Simulations come before watchers. A handler that implements both generic interfaces receives
    /// both calls.
    /// </summary>
    IEnumerable<IDebugHandler> handlers => [.. Simulation, .. Watchers];

    public override void OnComponentInitialized(IRazorComponent component)
    {
        base.OnComponentInitialized(component);
        if (LaunchSimulationWindow && !running) // only once
        {
            // Set before the query is made, so later component initializations never query again,
            // even if the first callback has not yet run.
            running = true; // so the query is called only once.

            AliveCallbacks.Query<TDebugComponent>(debugger =>
            {
                OnBindingInitialized(binding, debugger);
                OnBindingInitialized(binding);

                foreach (var module in handlers)
                {
                    // Handlers that implement only the non-generic IDebugHandler receive no call.
                    if (module is IDebugHandler<TAppBinding> thisModule)
                        thisModule.OnBindingInitialized(binding);

                    if (module is IDebugHandler<TDebugComponent, TAppBinding> debuggerHandler)
                        debuggerHandler.OnBindingInitialized(binding, debugger);
                }
            });
        }
    }

    // This action is always called
    public virtual void OnBindingInitialized(TAppBinding binding, TDebugComponent Comoponent) { }
    public virtual void OnBindingInitialized(TAppBinding binding) { }

    public bool LaunchSimulationWindow { get; set; } = true;

}

public class DebugModule : AppModule
{
    /// <summary>
    /// Defaults to false, so by default OnFormStarted opens nothing.
    /// </summary>
    public bool RunOnRelease { get; set; } = false;
    protected override bool UseDependencyInjection => true;

    public override void OnFormStarted(IWebForm form)
    {
        base.OnFormStarted(form);
        if (RunOnRelease)
            run(form);
    }

    void run(IWebForm form)
    {
        if(LaunchDevWindow)
            form.DevToolsHook.OnCompleted(() =>
            {
                form.DevToolsHook.OpenDevToolWindow();
            });
    }

    public bool LaunchDevWindow { get; set; } = true;
}
