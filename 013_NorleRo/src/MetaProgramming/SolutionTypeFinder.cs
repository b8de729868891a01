/*
 * Loads an assembly by name on every call and picks types from it by simple name, by predicate, or
 * by implementing or deriving from a type found by simple name.
 */
using System.Data;
using System.Reflection;
using NorleRo.Linq;
using NorleRo.Reflexion;

namespace NorleRo.MetaProgramming
{
    public class SolutionTypeFinder
    {
        public static Type[] FindImplementingClasses(string assemblyName, string interfaceName)
        {
            var assembly = Assembly.Load(assemblyName);
            // Matching uses Name only, so when several namespaces declare the same name, the first
            // type in GetTypes order is used.
            var baseType = assembly.GetTypes()
                .Where(t => t.Name == interfaceName)
                .FirstOrDefault();
            if (baseType is null) return []; // Interface not found

            return assembly.GetTypes()
                .Where(t => t.Implements(baseType))
                .ToArray();
        }
        public static Type[] FindTypes(string assemblyName, Predicate<Type> filter)
        {
            var assembly = Assembly.Load(assemblyName);
            return assembly.GetTypes()
                .WherePredicate(filter)
                .ToArray();
        }
        public static Type[] FindSubclassesOf(string assemblyName, string typeName)
        {
            var assembly = Assembly.Load(assemblyName);
            var baseType = assembly.GetTypes()
                .Where(t => t.Name == typeName)
                .FirstOrDefault();

            if (baseType is null) return [];

            return assembly.GetTypes()
                .Where(t => !t.IsAbstract && !t.IsInterface && t.IsSubclassOf(baseType))
                .ToArray();
        }
    }
}
