/*
 * Feeds the debugger a readable snapshot of the app state. On every change of the app binding it
 * reflects over that binding and over the selected device's state. It builds a tree of named nodes
 * with one child per public field or property, stores the two roots on the debugger and asks it to
 * redraw. Nested bindings become subtrees, collections become one bracketed line, and everything
 * else is shown as its string form.
 */
using CodeAnalytics.Models;
using Fronend.Modules;
using FrontEnd.Razor.Base;
using HandheldUpdateApp.UI.Components;
using static HandheldUpdateApp.UI.TerminalUpdater;
using NorleRo;
using NorleRo.CleanUp;
using NorleRo.Reactive;
using NorleRo.Reflexion;
using static FrontEnd.Razor.Base.ComponentBinding;
using static HandheldUpdateApp.UI.Components.Debugger.Binding;

namespace HandheldUpdateApp.Modules.Debugging;

public class AppStateWatcher : AppModule, IDebugModule
{
    public void OnDebuggerStarted(Binding appstate, Debugger debugger)
    {
        // The subscription is tied to this module's lifetime through DisposeWith, so it ends when
        // the module is disposed.
        appstate.Changed.Subscribe(
            () =>
            {
                var state = parse(appstate, "App State");

                // With no selected device, a placeholder node with the value "null" keeps the list
                // at two entries.
                var device = appstate.Selected != null
                    ? parse(appstate.Selected.State, "Device State")
                    : new appNode()
                    {
                        Name = "Device State",
                        Value = "null"
                    };

                debugger.DebuggerState.AppStates = [state, device];
                debugger.NotifyChanged();
            },
            "OnDebuggerStarted"
        ).DisposeWith(this);
    }

    /// <summary>
    /// Only classes that are ComponentBinding types, or are nested inside one, are expanded as
    /// subtrees.
    /// </summary>
    private bool bindingTypeProp(Type type)
    {
        if (type.IsClass)
        {
            if (type.Is<ComponentBinding>())
                return true;

            if (type.DeclaringType != null && type.DeclaringType.Is<ComponentBinding>())
                return true;
        }

        return false;
    }

    private bool ignoredType(Type type)
    {
        if (type.Is<ISignal>()) return true;
        if (type == typeof(FrontEnd.Razor.Components.SoftwareUpdate.Binding)) return true;

        return false;
    }

    private appNode parse(object binding, string parentName)
    {
        var btype = binding.GetType();

        var container = new appNode()
        {
            Name = parentName,
        };

        foreach (var field in btype.GetFieldProps(BindingFlagsSlim.Public))
        {
            var ftype = field.Type;
            if (ignoredType(ftype))
                continue;

            var value = field.GetValue(binding);
            appNode? result = null;

            if (value == null)
                result = new appNode()
                {
                    Name = field.Name,
                    Value = "null"
                };

            else if (bindingTypeProp(ftype))
                result = parse(value, field.Name);

            else if (ftype.IsArray || ftype.IsEnumerable(out _))
            {
                // Fallback when no enumerator can be obtained; otherwise the items are joined by
                // commas, so an int array {1, 2} shows as "[ 1,2 ]".
                var content = "[ ... ]";

                if (ftype.TryGetEnumerator(value, out var list))
                    content = "[ " + string.Join(",", list.Select(o => $"{o}")) + " ]";

                result = new appNode()
                {
                    Name = field.Name,
                    Value = content
                };
            }

            else
                result = new appNode()
                {
                    Name = field.Name,
                    Value = $"{value}"
                };

            if (result != null)
                container.Childs.Add(result);
        }

        return container;
    }
}
