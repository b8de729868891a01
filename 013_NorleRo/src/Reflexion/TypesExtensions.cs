/*
 * Reflection helpers for reading static property values, inspecting generic arguments and
 * enumerating collection-typed properties. The generic checks rely on GetGenericArguments and, for
 * lists and enumerables, on the type's name. The collection checks build on Implements and
 * HasBaseType, and the TryGetEnumerator overloads copy the items into a new list before returning.
 */
using System.Reflection;
using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Reflexion;
public static class TypesExtensions
{
    public static bool TryGetStaticPropertyValue<TSearchType>(this Type self, out TSearchType value)
    {
        value = default!;
        // Only the first matching static property is read. If it exists but cannot be read, the
        // result is false even when later matching properties could be read.
        var prop = self.GetStaticProperties<TSearchType>().FirstOrDefault();
        if (prop == null) return false;
        return prop.TryGetStaticPropertyValue(out value);
    }

    public static IEnumerable<TSearchType> GetStaticPropertyValues<TSearchType>(this Type self)
    {
        var props = self.GetStaticProperties<TSearchType>();
        var list = new List<TSearchType>();
        foreach (var prop in props)
        {
            // Properties whose read fails are skipped, so the list can be shorter than the number
            // of matching properties.
            if (prop.TryGetStaticPropertyValue<TSearchType>(out var val))
                list.Add(val);
        }
        return list;
    }

    public static bool TryGetGenericArgument(this Type self, out Type argumentType)
    {
        argumentType = null;
        if (self.IsGenericType)
        {
            var genericTypes = self.GetGenericArguments();
            // Exactly one generic argument is required: List<int> yields int, while
            // Dictionary<string,int> returns false without searching its base types. A non-generic
            // type such as class Foo : List<int> is resolved through its base type, giving int.
            if (genericTypes.Length == 1)
            {
                argumentType = genericTypes[0];
                return true;
            }
            return false;
        }
        else
        {
            return self.BaseType != null && self.BaseType.TryGetGenericArgument(out argumentType);
        }
    }

    public static bool IsGenericList(this Type self, out Type GenericType)
    {
        // The names checked are runtime names, such as List`1 and IList`1.
        return self.IsGeneric(out GenericType) && (self.Name.StartsWith("List") || self.Name.StartsWith("IList"));
    }

    public static bool IsEnumerable(this Type self, out Type GenericType)
    {
        return self.IsGeneric(out GenericType) && self.Name.StartsWith("IEnume") || self.IsGenericList(out GenericType);
    }

    public static bool IsGeneric(this Type self, out Type First, out Type Second)
    {
        First = null!;
        Second = null!;
        if (self.IsGenericType)
        {
            var genericTypes = self.GetGenericArguments();
            // Takes the first two generic arguments; for example, Dictionary<string,int> gives
            // string and int.
            if (genericTypes.Count() >= 2)
            {
                First = genericTypes.First();
                Second = genericTypes.Skip(1).First();
                return true;
            }
        }
        return false;
    }

    public static bool IsGeneric(this Type self, out Type GenericType)
    {
        if (self.IsGenericType)
        {
            var genericTypes = self.GetGenericArguments();
            if (genericTypes.Any())
            {
                GenericType = genericTypes.First();
                return true;
            }
        }
        GenericType = null;
        return false;
    }


    public static bool IsGenericTypeOf<TType>(this Type self)
    {
        // Only generic types qualify, so with ICollection a non-generic ArrayList gives false
        // while List<int> gives true. Interfaces are tested by implementation and classes by
        // inheritance.
        if (self.IsGenericType)
        {
            if (typeof(TType).IsInterface)
                return self.Implements<TType>();
            else
                return self.HasBaseType<TType>();
        }

        return false;
    }

    public static bool IsCollection(this Type type)
    {
        return type.Implements<System.Collections.ICollection>();
    }

    public static bool IsCollection(this PropertyInfo info)
    {
        return info.PropertyType.IsGenericTypeOf<System.Collections.ICollection>();
    }

    public static bool IsCollection(this PropertyInfo info, out Type typeOfElement)
    {
        if (info.IsCollection())
        {
            var genericTypes = info.PropertyType.GetGenericArguments();
            // A collection type with two generic arguments, such as Dictionary<K,V>, throws
            // instead of picking one of them.
            if (genericTypes.Length > 1)
                throw new ArgumentException($"{info.PropertyType} of {info} constist of more than one generic argument");

            typeOfElement = genericTypes.First();
            return true;
        }
        typeOfElement = null!;
        return false;
    }

    public static bool TryGetEnumerator(this Type self, object instance, out IEnumerable<object> output)
    {
        try
        {
            var list = new List<object>();
            // Any exception, including a failed cast for a non-enumerable instance or a null
            // instance, returns false. The items are copied up front, so the output's membership
            // does not follow later changes to the source.
            foreach (var o in (System.Collections.IEnumerable)instance)
            {
                list.Add(o);
            }

            output = list;
            return true;
        }
        catch
        {
            output = null;
            return false;
        }
    }

    public static bool TryGetEnumerator(this PropertyInfo info, object instance, out IEnumerable<object> output)
    {
        output = null;
        if (info.IsCollection())
        {
            if (info.GetValue(instance) is not System.Collections.IEnumerable items)
                return false;
            var list = new List<object>();
            // A null property value yields false rather than an empty result.
            foreach (var o in items)
            {
                list.Add(o);
            }

            output = list;
        }

        return output != null;
    }

    public static bool TryGetEnumerator<TElementType>(this PropertyInfo info, object instance, out IEnumerable<TElementType> output)
    {
        if (info.IsCollection(out var colType) && info.TryGetEnumerator(instance, out var list))
        {
            // The element type must match exactly: a List<string> property requested as object
            // throws instead of casting.
            if (colType != typeof(TElementType))
                throw new ArgumentException($"{info} of {instance} does not support {typeof(TElementType)}. {info} is an {colType} Collection");
            output = list.Select(o => (TElementType)o);
            return true;
        }
        // On failure the output is an empty list, not null.
        output = new List<TElementType>();
        return false;
    }
}
