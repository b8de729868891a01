/*
 * Contracts for modules that receive an initialized component, either as an IRazorComponent or as
 * a typed component.
 */
using Microsoft.AspNetCore.Components;

namespace FrontEnd.Razor.Base;

public interface IComponentModule
{
    void OnComponentInitialized(IRazorComponent component);
}

public interface IComponentModule<TComponent> where TComponent : IComponent
{
    void OnModuleInitialized(TComponent component);
}
