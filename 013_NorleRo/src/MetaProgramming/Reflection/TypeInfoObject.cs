/*
 * Builds a tree of a type's instance fields and properties by reflection. Each node records the
 * member's type name, its position and a set of flags. Results are cached for each Type, and
 * nested results share their Members lists with the cache. A set of types under analysis stops
 * cycles. FilterRecursively prunes a tree into new nodes so that those shared lists stay
 * unchanged.
 */
using NorleRo.Extensions;
using NorleRo.Interfaces;
using NorleRo.Reflection;
using NorleRo.Reflexion;

namespace NorleRo.MetaProgramming.Reflection
{
    public static class TypeInfoObjectExtensions
    {
        /// <summary>
        /// Returns null when the filter matches the root itself. The filtered tree is a copy, so the
        /// given tree and any cached instance that shares its Members stay whole.
        /// </summary>
        public static TypeInfoObject ? FilterRecursively(this TypeInfoObject self, Predicate<TypeInfoObject> filter)
        {
            if (filter(self)) return null;

            var members = new List<TypeInfoObject>();
            foreach(var member in self.Members)
            {
                if (filter(member)) continue;

                // Type is compared as a name string; a member whose type name equals its parent's
                // is kept as it is, so filter is not applied to its members.
                if(member.Type == self.Type)
                {
                    members.Add(member);
                    continue;
                }
                var result = FilterRecursively(member,filter);

                if(result != null) members.Add(result);
            }
            // Info is the same object as the source node's, so changing flags on the result also
            // changes the source.
            return new TypeInfoObject { Index = self.Index, Name = self.Name, Type = self.Type, Info = self.Info, Members = members };

        }
    }
    public class TypeInfoObject : Named, IAnalyzer<Type, TypeInfoObject>
    {
        /// <summary>
        /// Holds Type.Name, not the full name; for arrays and generic lists it holds the element
        /// type's name.
        /// </summary>
        public required string Type;
        /// <summary>
        /// Position of the member in the enumeration order of GetFieldProps; skipped members still
        /// use up an index.
        /// </summary>
        public int Index { get; set; }
        public _info Info = new();




        public List<TypeInfoObject> Members = new();


        public class _info
        {
            public bool IsArray = false;
            public bool IsEnum = false;
            public bool SystemType = false;
            public bool RecursivePattern = false;
            /// <summary>
            /// Defaults: every node starts public and nullable until the analyzer says otherwise.
            /// </summary>
            public bool IsPublic = true;
            public bool IsNullable = true;
        }
        public static bool TryAnalyze(Type input, out TypeInfoObject output)
            => TypeInfoObjectAnaylzer.TryAnalyze(input, out output);
    }
    public sealed class TypeInfoObjectAnaylzer
        : IAnalyzer<Type, TypeInfoObject>
    {
        /// <summary>
        /// Both collections are static, so every analysis in the process reads and fills the same
        /// cache and in-progress set.
        /// </summary>
        private static Dictionary<Type, TypeInfoObject> cache = new();
        private static HashSet<Type> analyzing = new();


        public static bool TryAnalyze(Type input, out TypeInfoObject output)
        {
            // A cache hit returns the very same instance that earlier callers received.
            if(cache.TryGetValue(input, out output)) return true;

            output = new()
            {
                Index = 0,
                Name = input.Name,
                Type = input.Name
            };
            var root = output;
            // Marks the type as in progress, so any member that leads back to it during this
            // analysis is treated as circular.
            analyzing.Add(input);
            switch (input)
            {
                // Value types are tested first, so a struct such as int ends here with IsNullable
                // false and SystemType false and no members are read.
                case var x when x.IsValueType || x.IsEnum:

                    root.Info.IsEnum = x.IsEnum;
                    root.Info.IsNullable = false;

                    break;
                // Reference types whose FullName starts with "System", such as string, are flagged
                // and not expanded.
                case var x when x.FullName.StartsWith("System"):

                    root.Info.SystemType = true;
                    break;
                default:
                    {
                        var index = 0;
                        foreach (var member in input.GetFieldProps(BindingFlagsSlim.Instance))
                        {

                            var type = member.Type;
                            // index++ runs before the circular check, so for members A, B
                            // (circular) and C the added members get indexes 0 and 2.
                            var typeobj = new TypeInfoObject()
                            {
                                Index = index++,
                                Name = member.Name,
                                Type = type.Name,
                            };


                            // The array check looks at the member's type.
                            if (type.IsGenericList(out var genericType) || (
                                type.IsArray && (genericType = type.GetElementType()) != null))
                            {
                                typeobj.Type = genericType.Name;
                                // A collection of a circular element type is still added, flagged
                                // on the member itself, but it has no members.
                                if (isCircularDependency(genericType, input))
                                {
                                    typeobj.Info.RecursivePattern = true;
                                }
                                else if (TryAnalyze(genericType, out var value))
                                {
                                    (typeobj.Info, typeobj.Members) = (
                                       CopyInfo(value.Info),  value.Members);
                                }
                                typeobj.Info.IsArray = true;
                                typeobj.Info.IsPublic = member.IsPublic;
                                output.Members.Add(typeobj);



                            }
                            else if (isCircularDependency(type, input))
                            {
                                // A circular non-collection member is dropped and the flag goes on
                                // the type being analyzed, not on a member.
                                root.Info.RecursivePattern = true;
                                continue;
                            }
                            else if (TryAnalyze(type, out var value))
                            {
                                typeobj = new()
                                {
                                    Index = typeobj.Index,
                                    Name = member.Name,
                                    Type = value.Type,
                                    Info = CopyInfo(value.Info),
                                    Members = value.Members,
                                };
                                // Info is a copy, so this sets IsPublic on this member only.
                                typeobj.Info.IsPublic = member.IsPublic;
                                output.Members.Add(typeobj);
                            }





                        }


                    }
                    break;
            }
            // Removing the mark before caching lets later, unrelated analyses reach this type
            // through the cache instead of seeing a cycle.
            analyzing.Remove(input);
            cache.AddOrUpdate(input, output);
            return true;
        }
        /// <summary>
        /// Detects the same type, an interface the source implements, or a type still being
        /// analyzed further up, which catches longer cycles through other types.
        /// </summary>
        static bool isCircularDependency(Type target, Type source)
        {
            if (target == source || analyzing.Contains(target)) return true;

            if (target.IsInterface && source.Implements(target))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gives each member its own flags object, so setting IsArray or IsPublic on a member
        /// leaves the cached type's Info as it was.
        /// </summary>
        private static TypeInfoObject._info CopyInfo(TypeInfoObject._info info) => new()
        {
            IsArray = info.IsArray,
            IsEnum = info.IsEnum,
            SystemType = info.SystemType,
            RecursivePattern = info.RecursivePattern,
            IsPublic = info.IsPublic,
            IsNullable = info.IsNullable,
        };

    }
}
