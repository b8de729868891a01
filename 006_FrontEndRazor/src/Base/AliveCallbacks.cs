/*
 * Holds one-shot callbacks keyed by component type, plus a stream of every reported component.
 * Query stores a handler under TComponent. Report runs all handlers stored under the reported
 * component's exact runtime type, drops them, then publishes the component on Stream.
 */
using System.Reactive.Subjects;
using Microsoft.AspNetCore.Components;
using NorleRo.Extensions;

namespace FrontEnd.Razor.Base;

/// <summary>
/// 'created' is lazy, since it has no 'state' and most of the components should'nt even rely on it. 
/// </summary>
public static class AliveCallbacks {

    private static Dictionary<Type, List<Action<IComponent>>> callbacks = [];
    private static Subject<IRazorComponent> created = new();
    public static IObservable<IRazorComponent> Stream => created;

    public static void Query<TComponent> (Action<TComponent> onalive) where TComponent : IRazorComponent {
        if (!callbacks.TryGetValue(typeof(TComponent), out var array)) {
            array = [];
            callbacks.AddOrUpdate(typeof(TComponent), array);
        }
        array.Add(
            (IComponent c) => { if (c is TComponent tt) onalive(tt); }
        );
    }

    public static void Report (IRazorComponent component) {
        var type = component.GetType();
        if (callbacks.TryGetValue(type, out var array)) {
            foreach (var action in array) action(component);
            // Removing the entry makes each handler fire once, for the first reported instance;
            // later instances of that type reach only Stream.
            callbacks.Remove(type);
        }
        created.OnNext(component);
    }
}
