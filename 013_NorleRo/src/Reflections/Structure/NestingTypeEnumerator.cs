/*
 * Gathers a type together with the classes nested inside it at every depth, by reflection through
 * GetNestedClasses. ExtendByNestedClasses grows a set in repeated passes until a pass adds
 * nothing. GetNestedClassesRecursivly wraps it and can drop the starting type. ReduceToBaseClasses
 * expands several types this way and keeps only those whose declaring type is absent from the
 * expansion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Linq;

namespace NorleRo.Reflections.Structure
{
    public static class NestingTypeEnumerator
    {
        public static HashSet<Type> GetNestedClassesRecursivly(Type type, bool includeSelf = true)
        {
            HashSet<Type> nestedClasses=ExtendByNestedClasses(type);
            if (!includeSelf)
                nestedClasses.Remove(type);
            return nestedClasses;
        }
        public static HashSet<Type> ExtendByNestedClasses(Type type)
        {
            HashSet<Type> types = new HashSet<Type>() { type };
            int lastCount = types.Count;
            // Each pass rescans every type found so far and stops once the count stays the same.
            // For Level0 the count goes 1, 3, 6, 7, and the fourth pass leaves it at 7.
            while (true)
            {
                // The snapshot is needed because adding to the set while enumerating it would
                // throw.
                foreach (Type t in types.ToArray())
                {
                    Type[] nestedTypes = t.GetNestedClasses();
                    foreach (Type nestedType in nestedTypes)
                        types.Add(nestedType);
                }
                if (types.Count == lastCount)
                    break;
                lastCount = types.Count;
            }
            return types;
        }

        public static HashSet<Type> ReduceToBaseClasses(this IEnumerable<Type> types)
        {
            List<Type> allNestedClasses = types.Select(t=>ExtendByNestedClasses(t)).Flatten().ToList();
            HashSet<Type> finalTypes = new HashSet<Type>(); 
            foreach(Type t in allNestedClasses)
            {
                if (t.DeclaringType == null)
                {
                    finalTypes.Add(t);
                    continue;
                }
                // For the input {Level1A, Level2A}, Level2A's declaring Level1A is in the list and
                // is dropped, while Level0 is not, so the result is {Level1A}.
                if(!allNestedClasses.Contains(t.DeclaringType))
                {
                    finalTypes.Add(t);
                    continue;
                }
            }
            return finalTypes;
        }

        private class Level0
        {
            public class Level1A
            {
                public class Level2A
                {
                }

                public class Level2B
                {
                }
            }

            public class Level1B
            {
                public class Level2C
                {
                    public class Level3
                    {
                    }
                }
            }
        }
    }

}
