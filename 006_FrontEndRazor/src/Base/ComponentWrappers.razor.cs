/*
 * Adapts a parameterless action into a mouse-event handler that ignores its arguments.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
namespace FrontEnd.Razor.Base;

public class ComponentWrappers : ComponentBase {
    public Action<MouseEventArgs> Clicked (Action noArgs) {
        return (_) => { noArgs(); };
    }
}
