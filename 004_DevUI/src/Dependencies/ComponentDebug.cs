/*
 * Static debugging entry points over two shared analyzers. One method prints a component. Another
 * searches a dependency type's interface tree for nodes that declare a given property name. The
 * third lists the nodes of a component's tree whose dependency type matches a given type. The
 * analyzers are static fields, so the dependency analyzer's resolved-type cache lasts as long as
 * the process.
 */
using IDependency = DevUI.ComponentMarkers.IDependency;
using DevUI.Dependencies;
using DevUI.Interfaces;
using DevUI.Interfaces.Components;
using System.Collections.Generic;
using System.Diagnostics;
using NorleRo.Classes;

namespace DevUI.Dependencies
{
    
    /// <summary>
    /// Debug helper
    /// </summary>
    public static class ComponentDebug
    {
        static ComponentDebugAnalyzer componentAnalyzer = new();
        static DependencyDebugAnalyzer dependencyAnalyzer = new();

        /// <summary>
        /// Debug output for development
        /// </summary>
        public static string DebugPrintComponent(this IComponent component)
        {
            return componentAnalyzer.Print(component);
        }

        /// <summary>
        /// Debug 
        /// </summary>
        public static List<DependencyDebugAnalyzer.result> FindDependency<TDependency>(string propertyName) where TDependency : IDependency
        {
            SimpleNode<DependencyDebugAnalyzer.result> dependencyTree = dependencyAnalyzer.Analyze(typeof(TDependency));
            // The analyzer reuses one cached node object for an interface wherever it appears.
            // Result does not override Equals, so Distinct drops those repeated instances by
            // reference.
            return dependencyTree.FindValues(node => node.Properties.Any(p => p.Name == propertyName)).Distinct().ToList();
        }

        /// <summary>
        /// Debug
        /// </summary>
        public static List<ComponentDebugAnalyzer.result> WhoHasDependency<TDependency>(IComponent component) where TDependency : IDependency
        {
            SimpleNode<ComponentDebugAnalyzer.result> componentTree = componentAnalyzer.Analyze(component);
            // Compares simple type names, not full names, so types with the same name in different
            // namespaces also match; a null Type never matches.
            Predicate<ComponentDebugAnalyzer.result> match = (res) => res.Dependencies.Value.Type is not null
                                       && res.Dependencies.Value.Type.Name == typeof(TDependency).Name;
            return componentTree.FindValues(match).ToList();
        }
    }


}
