/*
 * Reflection queries over properties and fields. BindingFlagsSlim bundles common flag sets. The
 * extensions filter members either by an Is<T> test on the member's type or by a predicate, then
 * read values. The try-style readers turn exceptions into a false result, and the property reader
 * also treats a null value as false. Most queries are lazy, so getters only run when the result is
 * enumerated.
 */
using System.Reflection;
using NorleRo.Linq;

namespace NorleRo.Reflexion;
public class BindingFlagsSlim
{
    public static BindingFlags StaticPrivate { get { return BindingFlags.Static | BindingFlags.NonPublic; } }
    public static BindingFlags StaticPublic { get { return BindingFlags.Static | BindingFlags.Public; } }
    /// <summary>
    /// Static and Instance each OR two sets together, so they cover members of both visibilities.
    /// </summary>
    public static BindingFlags Static { get { return StaticPrivate | StaticPublic; } }

    public static BindingFlags Public { get { return BindingFlags.Instance | BindingFlags.Public; } }
    public static BindingFlags Private { get { return BindingFlags.Instance | BindingFlags.NonPublic; } }
    public static BindingFlags Instance { get { return Public | Private; } }
}

public static class PropertyFilterExtensions
{
    /// <summary>
    /// returns false if type is struct or string
    /// </summary>
    /// <param name="self"></param>
    /// <returns></returns>
    public static bool IsClassType(this PropertyInfo self)
    {
        // Enums and Nullable<T> are value types and return false, as does string; arrays,
        // interfaces and other reference types return true.
        return !self.PropertyType.IsValueType && self.PropertyType != typeof(string);
    }
}
public static class PropertyQueryExtensions
{
    public static IEnumerable<PropertyInfo> GetStaticProperties<TSearchType>(this Type self)
    {
        return self.GetProperties<TSearchType>(BindingFlagsSlim.Static);
    }

    public static IEnumerable<PropertyInfo> GetPublicProperties<TSearchType>(this Type self)
    {
        return self.GetProperties<TSearchType>(BindingFlagsSlim.Public);
    }

    public static IEnumerable<TSearchType> GetPublicPropertyValues<TSearchType>(this Type self, object instance)
    {
        // Getter exceptions are not caught and surface while the result is enumerated, unlike the
        // TryGetValue readers below.
        return self
            .GetProperties<TSearchType>(BindingFlagsSlim.Public)
            .Select(p => p.GetValue(instance))
            .SelectType<TSearchType>();
    }

    public static IEnumerable<PropertyInfo> GetPrivateProperties<TSearchType>(this Type self)
    {
        return self.GetProperties<TSearchType>(BindingFlagsSlim.Private);
    }

    public static IEnumerable<FieldInfo> GetPublicFields(this Type self)
    {
        return self.GetFields(BindingFlagsSlim.Public, _ => true);
    }

    public static IEnumerable<FieldInfo> GetPublicFields(this Type self, Predicate<FieldInfo> search)
    {
        return self
            .GetFields(BindingFlagsSlim.Public)
            .WherePredicate(search);
    }

    public static IEnumerable<FieldInfo> GetFields(this Type self, BindingFlags flags, Predicate<FieldInfo> search)
    {
        return self
            .GetFields(flags)
            .WherePredicate(search);
    }

    public static IEnumerable<FieldInfo> GetFields<TSearchType>(this Type self, BindingFlags flags)
    {
        return self.GetFields(flags, p => p.FieldType.Is<TSearchType>());
    }

    public static IEnumerable<PropertyInfo> GetProperties<TSearchType>(this Type self, BindingFlags flags)
    {
        return self.GetProperties(flags, p => p.PropertyType.Is<TSearchType>());
    }

    public static IEnumerable<PropertyInfo> GetProperties(this Type self, BindingFlags flags, Predicate<PropertyInfo> search)
    {
        return self
            .GetProperties(flags)
            .WherePredicate(search);
    }

    /// <summary>
    /// Returns false both when the getter throws and when it returns null, so a null property value
    /// cannot be told apart from a failed read.
    /// </summary>
    public static bool TryGetValue(this PropertyInfo self, object instance, out object output)
    {
        output = null;
        try
        {
            output = self.GetValue(instance);
            return output is not null;
        }
        catch
        {
            return false;
        }
    }

    public static bool TryGetValue(this FieldInfo self, object instance, out object output)
    {
        output = null;
        try
        {
            output = self.GetValue(instance);
            // Unlike the property version, a null field value still counts as success.
            return true;
        }
        catch
        {
            return false;
        }
    }

    public static bool TryGetPropertyValue<TSearchType>(this Type self, string propName, BindingFlags flags, object instance, out TSearchType output)
    {
        // Takes the first property named propName whose type passes the TSearchType test; no
        // match, a null value or a throwing getter leaves output at default and returns false.
        var prop = self.GetProperties<TSearchType>(flags).Where(p => p.Name == propName).FirstOrDefault();
        if (prop is not null && prop.TryGetValue(instance, out var value))
        {
            output = (TSearchType)value;
            return true;
        }
        output = default;
        return false;
    }

    public static bool TryGetPropertyValue<TSearchType>(this Type self, BindingFlags flags, object instance, out TSearchType output)
    {
        // Without a name, this takes whichever matching property GetProperties lists first, and
        // reflection does not promise any particular order.
        var prop = self.GetProperties<TSearchType>(flags).FirstOrDefault();
        if (prop is not null && prop.TryGetValue(instance, out var value))
        {
            output = (TSearchType)value;
            return true;
        }
        output = default;
        return false;
    }

    public static bool TryGetStaticPropertyValue<TSearchType>(this PropertyInfo self, out TSearchType value)
    {
        value = default;
        // Reads with a null target, which suits only static properties; an exception from the read
        // is not caught here.
        var stored = self.GetValue(null, null);
        if (stored is null) return false;
        value = (TSearchType)stored;
        return true;
    }

    public static bool TryGetValue<TInterface>(this PropertyInfo self, object instance, out TInterface output)
    {
        output = default;
        if (!self.TryGetValue(instance, out var value))
            return false;

        // Tests the runtime type of the value, not the declared property type, so an object-typed
        // property holding a matching value passes.
        if (value.GetType().Is<TInterface>())
        {
            output = (TInterface)value;
            return true;
        }
        return false;
    }

    public static object GetValue(this PropertyInfo c, object instance)
    {
        return c.GetValue(instance);
    }
    public static IEnumerable<ICast> GetValues<ICast>(this IEnumerable<PropertyInfo> self, object instance)
    {
        // Null values fail the is ICast test and are dropped, along with any value of another
        // type.
        return self.Select(p => p.GetValue(instance))
            .Where(value => value is ICast)
            .Select(v => (ICast)v);
    }

    public static IEnumerable<(PropertyInfo, object)> GetValues(this IEnumerable<PropertyInfo> self, object instance)
    {
        // Keeps every property, paired with its value even when that value is null.
        return self.Select(p => (p, p.GetValue(instance)));
    }
}
