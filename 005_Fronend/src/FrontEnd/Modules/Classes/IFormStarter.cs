using FrontEnd.Razor.Base;

namespace FrontEnd.Modules.Classes;

/// <summary>
/// Starts a form whose root is the given component view.
/// </summary>
public interface IFormStarter
{
    void Run<TComponent>() 
        where TComponent : ComponentView;
}
