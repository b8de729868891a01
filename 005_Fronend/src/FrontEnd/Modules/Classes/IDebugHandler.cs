using FrontEnd.Razor.Base;
using FrontEnd.Razor.Components;

namespace FrontEnd.Modules.Classes;

/// <summary>
/// A simulation or watcher that a DebugModule hands its binding to.
/// </summary>
public interface IDebugHandler { }

/// <summary>
/// Handlers that need only the app binding.
/// </summary>
public interface IDebugHandler<TAppBinding> : IDebugHandler
    where TAppBinding : ComponentBinding
{
    void OnBindingInitialized(TAppBinding binding);
}

/// <summary>
/// Handlers that also receive the debug window the information is shown in.
/// </summary>
public interface IDebugHandler<TDebugComponent, TAppBinding> : IDebugHandler
    where TDebugComponent : ComponentView // The window in which the debug information is shown. 
    where TAppBinding : ComponentBinding // Current Frontend binding with all elements
{
    void OnBindingInitialized(TAppBinding binding, TDebugComponent debugger);
}
