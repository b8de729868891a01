/*
 * Builds a tree that mirrors the component hierarchy. Each node records the component's runtime
 * type, its interfaces that implement IDeviceDisplay, and the analyzed dependency tree of its
 * nested dependency type. Analyze recurses through SubComponents in order. Print renders the same
 * tree with one type name per node.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using NorleRo.Types;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Generics;
using NorleRo.Reflexion;
using NorleRo.Reactive;

namespace DevUI.Interfaces.Components;

using Dependencies;
using InvocationService;

public sealed class ComponentDebugAnalyzer
{
    public static SimpleNode<result> For(IComponent root)
    {
        return new ComponentDebugAnalyzer().Analyze(root);
    }
    DependencyDebugAnalyzer dependencyAnalyzer = new ();
    private result analyzeType(IComponent component)
    {
        var type = component.GetType();
        // GetNestedTypes without binding flags returns only public nested types; if several of
        // them implement IDependency, the first one listed wins.
        var dependencyType = type.GetNestedTypes().Where(type => type.Implements<IDependency>()).FirstOrDefault();
        var displayInterfaces = type.GetInterfaces().Where(type => type.Implements<IDeviceDisplay>());
        // A component with no nested dependency type gets an empty dependency node instead of
        // null.
        return new()
        {
            Type = type,
            DisplayInterfaces = displayInterfaces.ToArray(),
            Dependencies = dependencyType != null ? dependencyAnalyzer.Analyze(dependencyType) : new(new())
        };
    }

    public SimpleNode<result> Analyze(IComponent root)
    {
        var result = new SimpleNode<result>(analyzeType(root));
        // Children keep the order of SubComponents.
        var childs = root.SubComponents.Select(Analyze);

        foreach (var child in childs)
        {
            result.Childs.Add(child);
        }
        return result;
    }

    public string Print(IComponent root)
    {
        var tree = Analyze(root);
        TreePrinter<result> printer = new ()
        {
            Padding = " -",
            Print = (SimpleNode<result> node)=> node.Value.DebugString()
        };
        return printer.Print(tree);
    }

    [System.Diagnostics.DebuggerDisplay("{DebugString()}")]
    public class result
    {
        public Type Type { get; init; }
        public Type[] DisplayInterfaces { get; init; }
        public string DebugString() => Type.Name ?? "";
        public SimpleNode<DependencyDebugAnalyzer.result> Dependencies { get; init; } = new(new());
    }
}
