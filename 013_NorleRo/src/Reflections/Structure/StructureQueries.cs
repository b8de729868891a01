/*
 * Two reflection extensions: one reports a type's declaring type, and one lists the classes
 * declared directly inside a type, both public and non-public.
 */
using System;
using System.Linq;

namespace NorleRo.Reflections.Structure
{
    public static class StructureQueries
    {
        public static bool IsNestedType(this Type type, out Type parentClass)
        {
            parentClass=null;
            if (type.DeclaringType != null)
            {
                parentClass = type.DeclaringType;
                return true;
            }
            return false;
        }

        public static Type[] GetNestedClasses(this Type type)
        {
            // GetNestedTypes returns only directly nested types, and the IsClass filter drops
            // structs, interfaces and enums.
            return type.GetNestedTypes(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Where(nestedType => nestedType.IsClass).ToArray();
        }
    }
}
