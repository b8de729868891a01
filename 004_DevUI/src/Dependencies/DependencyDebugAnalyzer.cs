/*
 * Builds a debug tree of a type's dependency interfaces by reflection. analyze collects the
 * interfaces that implement IDependency, other than IDependency itself. Either it turns them into
 * leaf nodes, or it recurses into each one and skips the siblings that an analyzed interface
 * already covers. Each resolved type is cached in resolvedTypes, so a shared interface is analyzed
 * once and its node object is reused under every parent. Print renders the tree with a
 * TreePrinter, one line per node.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using System.Diagnostics;
using System.Reflection;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace DevUI.Dependencies
{
    public sealed class DependencyDebugAnalyzer
    {
        /// <summary>
        /// The cache is keyed by Type and lives as long as this analyzer instance.
        /// </summary>
        private Dictionary<Type, resolvedType> resolvedTypes = new();

        /// <summary>
        /// Static invocation that prints tree.
        /// </summary>
        public static string PrintTree<TDependency>() where TDependency : IDependency
        {
            return new DependencyDebugAnalyzer().Print<TDependency>();
        }

        private resolvedType analyze(Type root)
        {
            if (resolvedTypes.TryGetValue(root, out resolvedType? resolved))
            {
                return resolved;
            }

            // IDependency itself is excluded by its simple name, so it never shows up as a child
            // node.
            List<Type> interfaces = root.GetInterfaces().Where(t => t.Implements<IDependency>()).Where(t => t.Name != nameof(IDependency)).ToList();
            Predicate<Type> basecase = type => root.GetInterfaces().Where(t => t.Implements<IDependency>()).ToList() is List<Type> cb
                && (cb.Empty() || cb.All(t => t.DeclaringType == null));

            List<Type> possibilities = new List<Type>();
            // All returns true for an empty list, so a type with no dependency interfaces takes
            // this branch and ends up with no children.
            if (interfaces.All(i => basecase(i))) // IDependency implementation
            {
                possibilities = interfaces;
                foreach (Type @interface in interfaces)
                {
                    // Each interface becomes a leaf holding its own properties and covering only
                    // itself, and it is cached under that interface.
                    resolvedType def = new()
                    {
                        CorrespondingType = @interface,
                        Node = new(new()
                        {
                            Type = @interface,
                            Properties = @interface.GetProperties(),
                        }),
                        Eliminates = new() { @interface },
                    };
                    resolvedTypes.AddOrUpdate(@interface, def);
                }
            }
            else // indirect implementation
            {
                // After analyzing interfaces[i], i moves past each following interface in that
                // result's Eliminates list and stops at the first one not listed. For example,
                // with [A, B, C] where A eliminates B, A and C are analyzed and B is skipped. If A
                // eliminates only C, then B is still analyzed, because skipping stops at B.
                for (int i = 0; i < interfaces.Count;)
                {
                    Type iface = interfaces[i];
                    resolvedType definition = analyze(iface);
                    possibilities.Add(iface);
                    i++;
                    // Covered interfaces are compared by FullName.
                    List<string> identifier = definition.Eliminates.Select(e => e.FullName!).ToList();
                    for (int j = i; j < interfaces.Count; j++)
                    {
                        string name = interfaces[j].FullName!;
                        if (!identifier.Contains(name))
                        {
                            break;
                        }

                        i++;
                    }
                }
            }

            SimpleNode<result> node = new(new()
            {
                Type = root,
                Properties = root.GetProperties(),
            });
            // Children are the cached nodes of the chosen interfaces, looked up in resolvedTypes,
            // and each was stored when it was analyzed above.
            IEnumerable<SimpleNode<result>> sub = resolvedTypes
                .Map(possibilities)
                .Select(r => r.Node!);
            node.Childs.AddRange(sub);

            // The root covers all of its collected interfaces, which lets a parent's loop skip
            // those that follow it.
            resolvedType res = new()
            {
                CorrespondingType = root,
                Node = node,
                Eliminates = interfaces,
            };

            resolvedTypes.AddOrUpdate(root, res);
            return res;
        }

        /// <summary>
        /// Uses the object's runtime type, so the interfaces of the concrete class are analyzed.
        /// </summary>
        public SimpleNode<result> Analyze(IDependency root)
        {
            return Analyze(root.GetType());
        }
        public SimpleNode<result> Analyze(Type root)
        {
            return analyze(root).Node;
        }

        public string Print<TDependency>() where TDependency : IDependency
        {
            SimpleNode<result> node = Analyze(typeof(TDependency));
            TreePrinter<result> printer = new()
            {
                Padding = " -",
                Print = (cmp) => cmp.Value.DebugString()
            };
            return printer.Print(node);
        }

        /// <summary>
        /// Result container used by the analyzer
        /// </summary>
        [DebuggerDisplay("{DebugString()}")]
        public class result
        {
            public Type Type { get; init; }
            public PropertyInfo[] Properties { get; init; }

            /// <summary>
            /// For example, a nested type Inner in Outer with properties A and B prints as
            /// "Outer.Inner : A;B". Only one level of declaring type is added.
            /// </summary>
            public string DebugString()
            {
                string type = Type.Name;
                if (Type.IsNested) type = Type.DeclaringType!.Name + "." + type;
                return type + " : " + string.Join(";", this.Properties.Select(p => p.Name).ToArray());
            }
        }
        private class resolvedType
        {
            public Type CorrespondingType { get; init; }
            public SimpleNode<result> Node { get; init; }
            /// <summary>
            /// Lists the interfaces that a parent's loop may skip after this type is analyzed.
            /// </summary>
            public List<Type> Eliminates { get; set; } = new();
        }
    }
}
