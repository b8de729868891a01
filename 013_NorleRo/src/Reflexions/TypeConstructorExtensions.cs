/*
 * Builds instances from types by reflection when a public parameterless constructor exists. The
 * typed TryCreateInstance runs the Is check first, then the untyped overload, which calls
 * Activator; nested-class instantiation feeds each public nested type through that typed path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Logging;
using NorleRo.Reactive;
using NorleRo.Reflexion;
using NorleRo.Threading;

namespace NorleRo.Reflexions;

public static class TypeConstructorExtensions
{
    public static List<TClassType> InstantiateNestedClasses<TClassType>(this Type type)
    {
        // Without binding flags this returns public nested types only, so non-public nested
        // classes are skipped.
        var nestedTypes = type.GetNestedTypes();

        IEnumerable<TClassType?> instances = nestedTypes
            .SelectNotNull(t => TryCreateInstance<TClassType>(t, out var instance)
                ? instance
                : default);

        return instances.ToList();
    }

    /// <summary>
    /// Only a public parameterless instance constructor counts here.
    /// </summary>
    public static bool HasNewConstructor(this Type type) => !(type.GetConstructor(Type.EmptyTypes) is null);

    public static bool TryCreateInstance<TTarget>(this Type type, out TTarget? value)
    {
        value = default;

        // Checked first so an unmatched type is never constructed.
        if (!type.Is<TTarget>())
            return false;

        if (!type.TryCreateInstance(out var untypedInstance))
            return false;

        value = (TTarget)untypedInstance!;
        return true;
    }

    public static bool TryCreateInstance(this Type type, out object? value)
    {
        value = default;

        if (type.HasNewConstructor())
        {
            value = Activator.CreateInstance(type);
            return true;
        }
        else
        {
            return false;
        }
    }
}
