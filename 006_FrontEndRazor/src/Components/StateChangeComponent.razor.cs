/*
 * Renders an empty div whose class is the concrete type name. It calls the overridable
 * OnStateChangeTriggered hook during every render, between opening and closing that div.
 */
using FrontEnd.Razor.Base;

namespace FrontEnd.Razor.Components;

/// <summary>
/// calls OnStateChangeTriggered on every render
/// </summary>
public class StateChangeComponent : ComponentView {

    public virtual void OnStateChangeTriggered () { }

    protected override void BuildRenderTree (RenderTreeBuilder __builder) {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", this.GetType().Name);
        OnStateChangeTriggered();
        __builder.CloseElement();
    }
}
