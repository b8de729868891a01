/*
 * Creates a component module; StateHandlerAttribute implements it so PageMap can read handlers
 * from attributes.
 */
namespace FrontEnd.Razor.Base;

public interface IStateHandler
{
    IComponentModule Instantiate();
}
