/*
 * Creates instances of types that have a public parameterless constructor, filtered by an
 * assignable target type.
 */
namespace NorleRo.Reflections;

using System.Reflection;
using Reflexion;
using System.Linq;
using NorleRo.Linq;

public static class TypeConstructorExtensions
{
    /// <summary>
    /// Instantiates each public nested type that is a TClassType and has a public parameterless
    /// constructor; the others are dropped.
    /// </summary>
    public static List<TClassType?> InstantiateNestedClasses<TClassType>(this Type type)
    {
        return type.GetNestedTypes()
        .SelectNotNull(t => t.TryCreateInstance(out TClassType? type) ? type : default)
        .ToList();
    }
    public static bool HasNewConstructor(this Type type) => type.GetConstructor(Type.EmptyTypes) != null;
    /// <summary>
    /// Fails without creating anything when the type is not a TTarget.
    /// </summary>
    public static bool TryCreateInstance<TTarget>(this Type type, out TTarget? value)
    {
        value = default;
        if (!type.Is<TTarget>())
            return false;
        if (!type.TryCreateInstance(out object result))
            return false;
        value = (TTarget)result;
        return true;
    }
    /// <summary>
    /// Only a public parameterless instance constructor counts.
    /// </summary>
    public static bool TryCreateInstance(this Type type, out object value)
    {
        value = null;
        if (type.HasNewConstructor())
        {
            value = Activator.CreateInstance(type);
            return true;
        }
        else return false;
    }
}
