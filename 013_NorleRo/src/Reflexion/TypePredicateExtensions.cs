/*
 * Provides type tests for the reflection code. Is combines interface implementation with class
 * inheritance, HasBaseType walks the base-type chain, and IsNullable reports nullability both for
 * Nullable<T> value types and for reference types through their nullable annotations.
 */
using System.Reflection;

namespace NorleRo.Reflexion;
public static class TypePredicateExtensions
{
    /// <summary>
    /// Created on the first IsNullable call and reused by every later call.
    /// </summary>
    static Lazy<NullabilityInfoContext> nullable = new();

    public static bool Is<TClassOrInterface>(this Type self)
    {
        return self.Implements<TClassOrInterface>() || self.HasBaseType<TClassOrInterface>();
    }

    public static bool IsNullable(this ParameterInfo self, out Type nullableType)
    {
        return _isNullable(self.ParameterType, () => nullable.Value.Create(self), out nullableType);
    }

    public static bool IsNullable(this PropertyInfo self, out Type nullableType)
    {
        return _isNullable(self.PropertyType, () => nullable.Value.Create(self), out nullableType);
    }

    private static bool _isNullable(Type type, Func<NullabilityInfo> infoConstructor, out Type nullableType)
    {
        nullableType = type;
        // For a Nullable<T> such as int?, the out type becomes the underlying int and the
        // annotation context is not built.
        if (Nullable.GetUnderlyingType(type) is Type t)
        {
            nullableType = t;
            return true;
        }

        var info = infoConstructor();
        // A reference type counts as nullable when either its read state or its write state is
        // annotated nullable, as with a string? property. In that case the out type stays the
        // declared type.
        if (info.ReadState == NullabilityState.Nullable || info.WriteState == NullabilityState.Nullable)
            return true;

        return false;
    }

    public static bool HasBaseType<TType>(this Type self)
    {
        // A type counts as its own base. IsSubclassOf does not match interfaces, so for an
        // interface TType this is true only for the interface itself.
        if (self == typeof(TType) || self.IsSubclassOf(typeof(TType)))
            return true;

        return self.BaseType != null && self.BaseType.HasBaseType<TType>();
    }

    public static bool HasBaseType<TType>(this object self, out TType value)
    {
        if (self.GetType().HasBaseType<TType>())
        {
            value = (TType)self; return true;
        }
        value = default!;
        return false;
    }

    public static bool HasBaseType<TType>(this object self)
    {
        return self.GetType().HasBaseType<TType>();
    }

    public static bool Implements<TInterface>(this object self)
    {
        return self.GetType().Implements<TInterface>();
    }

    public static bool Implements<TInterface>(this PropertyInfo self)
    {
        return self.PropertyType.Implements<TInterface>();
    }

    public static bool Implements(this Type self, Type Interface)
    {
        // go through all interfaces
        foreach (var i in self.GetInterfaces())
        {
            // check if inerface maps
            if (i == Interface) return true;

            // if it doesnt, recursively search for the interface inside the basetype of interface
            if (i.Implements(i.GetType()))
                return true;
        }
        return false;
    }

    public static bool Implements<TInterface>(this Type self)
    {
        return self.Implements(typeof(TInterface));
    }
}
