/*
 * ReflectionObject exposes a DelegateConstructor for building accessors. The extensions list a
 * ReflectionObject's instance fields, and order properties, with inherited members ahead of those
 * its runtime type declares.
 */
using System.Reflection;

using NorleRo.Linq;

namespace NorleRo.Reflexion;
public class ReflectionObject
{
    protected DelegateConstructor MySelf<TMyType>()
    {
        return new DelegateConstructor<TMyType>();
    }
    /// <summary>
    /// The default is the untyped factory; MySelf&lt;TMyType&gt;() builds the typed one for a
    /// subclass to return from an override.
    /// </summary>
    public virtual DelegateConstructor Accessors { get; } = new();
}
public static class ReflectionObjectExtensions
{
    /// <summary>
    /// The declaring types a nested type sits in, outermost first and joined by dots; empty for a
    /// type that is not nested.
    /// </summary>
    public static string Nesting(this Type self)
        => self.DeclaringType is { } outer ? string.Join(".", new[] { outer.Nesting(), outer.Name }.Where(n => n.Length > 0)) : "";
    private static IEnumerable<FieldInfo> ReverseInheritanceOrder(this IEnumerable<FieldInfo> source, Type declaringType)
    {
        // Members declared by declaringType are moved to the end; the inherited ones ahead of them
        // are not reordered further.
        source.SplitOnPredicate(p => p.DeclaringType == declaringType, out var declaring, out var inherited);
        return inherited.Concat(declaring);
    }
    public static IEnumerable<FieldInfo> GetValueFields(this ReflectionObject self)
    {
        var me = self.GetType();
        // These combined flags equal BindingFlagsSlim.Instance, so non-public instance fields are
        // included as well.
        return me.GetFields(BindingFlagsSlim.Public | BindingFlagsSlim.Instance)
            .ReverseInheritanceOrder(me);
    }

    private static IEnumerable<PropertyInfo> ReverseInheritanceOrder(this IEnumerable<PropertyInfo> source, Type declaringType)
    {
        source.SplitOnPredicate(p => p.DeclaringType == declaringType, out var declaring, out var inherited);
        var declaredParents = inherited.Select(p => p.DeclaringType).Distinct().ToArray();
        // Picks a property whose declaring type's base is outside the inherited set and recurses
        // with that type. For C : B : A this yields B's properties, then A's, then C's.
        var everyoneIDescendFrom = inherited.Where(p => p.DeclaringType.BaseType != null && declaredParents.ContainsNot(p.DeclaringType.BaseType)).FirstOrDefault();
        if (everyoneIDescendFrom is not null)
            inherited = inherited.ReverseInheritanceOrder(everyoneIDescendFrom.DeclaringType);

        return inherited.Concat(declaring);
    }
}
