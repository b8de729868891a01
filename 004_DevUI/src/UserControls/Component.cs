/*
 * Base for UI components that own child components and other disposables as a cleanup scope.
 * Children added here are disposed with this scope and can be listed, either directly or across
 * all nesting levels.
 */
using DevUI.Interfaces;
using NorleRo.CleanUp;
using NorleRo.Linq;

namespace DevUI.UserControls;

public class Component : Scope, IComponent
{
    private HashSet<IComponent> subComponents = new();
    public IReadOnlyList<IComponent> SubComponents => subComponents.ToList();

    protected IEnumerable<IComponent> NestedComponents
    {
        get
        {
            var mine = SubComponents.ToList();
            // Each child Component adds its own nested list, which already includes that child,
            // and Distinct drops repeats.
            mine.SelectType<Component>().ForEach(c => { mine.AddRange(c.NestedComponents); });
            mine.Add(this);
            return mine.Distinct();
        }
    }

    protected virtual TComponent AddComponent<TComponent>(TComponent component) where TComponent : IComponent
    {
        // The component is disposed together with this scope. The set keeps one entry per
        // component.
        component.DisposeWith(this);
        subComponents.Add(component);
        return component;
    }

    protected void AddComponents(params IDisposable[] components)
    {
        foreach (var c in components)
        {
            // Only components are listed as children; other disposables are only tied to this
            // scope's disposal.
            if (c is IComponent comp)
                AddComponent(comp);
            else
                c.DisposeWith(this);
        }
    }
}
