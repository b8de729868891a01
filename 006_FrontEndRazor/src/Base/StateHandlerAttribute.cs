/*
 * Attribute that makes a fresh TAppModule, through its parameterless constructor, each time
 * Instantiate is called.
 */
namespace FrontEnd.Razor.Base;

public class StateHandlerAttribute<TAppModule>
    : Attribute, IStateHandler
    where TAppModule : IComponentModule, new()
{
    public IComponentModule Instantiate() => new TAppModule();
}
