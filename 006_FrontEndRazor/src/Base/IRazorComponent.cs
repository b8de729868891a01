/*
 * Razor component contract for re-rendering and for taking a ComponentBinding as its state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using NorleRo.CleanUp;
using NorleRo.Reactive;

namespace FrontEnd.Razor.Base;

public interface IRazorComponent : IComponent
{
    void NotifyChanged();
    void SetState(ComponentBinding state);
}
