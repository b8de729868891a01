using System.Reflection;

using NorleRo.Interfaces;
using NorleRo.Linq;

namespace NorleRo.Reflexion;
public static class TypeAttributeQueryExtensions
{
    public static bool HasAttribute<TAttr>(this Type self) where TAttr : Attribute
    {
        return self.TryGetAttribute<TAttr>(out _);
    }
    /// <summary>
    /// GetCustomAttribute&lt;T&gt; on a Type also searches base classes for inheritable attributes,
    /// and throws AmbiguousMatchException when more than one match exists.
    /// </summary>
    public static bool TryGetAttribute<TAttr>(this Type self, out TAttr attr) where TAttr : Attribute
    {
        // The null-forgiving default only silences the nullable warning; attr is null when absent,
        // and the return value reports that.
        attr = self.GetCustomAttribute<TAttr>() ?? null!;
        return attr is not null;
    }

    public static bool TryGetAttribute<TAttr>(this MethodInfo self, out TAttr attr) where TAttr : Attribute
    {
        attr = self.GetCustomAttribute<TAttr>() ?? null!;
        return attr is not null;
    }
    public static bool TryGetAttribute<TAttr>(this ParameterInfo self, out TAttr attr) where TAttr : Attribute
    {
        attr = self.GetCustomAttribute<TAttr>() ?? null!;
        return attr is not null;
    }
    public static bool TryGetAttribute<TAttr>(this FieldInfo self, out TAttr attr) where TAttr : Attribute
    {
        attr = self.GetCustomAttribute<TAttr>() ?? null!;
        return attr is not null;
    }
    public static bool TryGetAttribute<TAttr>(this PropertyInfo self, out TAttr attr) where TAttr : Attribute
    {
        attr = self.GetCustomAttribute<TAttr>() ?? null!;
        return attr is not null;
    }
}
public static class AttributeExtensions
{
    /// <summary>
    /// Returns the first attribute that matches the type passed as a parameter.
    /// </summary>
    public static TAttr GetAttribute<TAttr>(this System.Type CheckClass, bool inherit)
        where TAttr : System.Attribute
    {
        foreach (var item in CheckClass.GetCustomAttributes(inherit))
        {
            var attribute = item as TAttr;
            if (attribute != null)
                return attribute;
        }
        return default;
    }

    /// <summary>
    /// Checks first for the defining class for the type and all of it's base type-derivatives for those antecedents
    /// until it locates the first placement of the Attribute or returns default(TAttr) when not found
    /// </summary>
    public static TAttr FirstOccurenceOf<TAttr>(this System.Type CheckClass) where TAttr : Attribute
    {
        var attr = GetAttribute<TAttr>(CheckClass, false);
        if (attr != null)
            return attr;
        else if (CheckClass.BaseType != null)
            return FirstOccurenceOf<TAttr>(CheckClass.BaseType);
        else
            return default;
    }

    /// <summary>
    /// Returns all attributes that match the type passed as a parameter as a list.
    /// </summary>
    public static List<TAttr> GetAllAttributes<TAttr>(this System.Type CheckClass, bool inherit)
    where TAttr : System.Attribute
    {
        List<TAttr> Attributes = [];
        foreach (var item in CheckClass.GetCustomAttributes(inherit))
        {
            if (item is TAttr e)
                Attributes.Add(e);
        }
        return Attributes;
    }

    /// <summary>
    /// Returns zero or more attributes given an enumerated value that has Description or other Attributes assocated with it.
    /// </summary>
    public static List<Attribute> GetCustomAttributes<TEnum>(this TEnum self)
        where TEnum : Enum
    {
        var type = self.GetType();
        var name = System.Enum.GetName(type, self);
        if (name is null)
            return [];
        var memInfo = type.GetField(name);
        var attr = memInfo.GetCustomAttributes(false).ToList();
        return attr.SelectType<Attribute>().ToList();
    }

    /// <summary>
    /// Convenience method that returns a single attribute of TAttr given an enumerated value, or else
    /// the default value of TAttr.
    /// </summary>
    public static TAttr? GetEnumAttr<TAttr, TEnum>(this TEnum enumValue)
        where TAttr : Attribute
        where TEnum : Enum
    {
        return enumValue.GetCustomAttributes().SelectType<TAttr>().FirstOrDefault();
    }

    /// <summary>
    /// Tries to get a TAttr attribute given an enumerated value, returns true and sets out attr if found, otherwise false
    /// </summary>
    public static bool TryGetAttribute<TAttr, TEnum>(this TEnum enumValue, out TAttr attr)
        where TAttr : Attribute
        where TEnum : Enum
    {
        // GetEnumAttr yields null when the value has no TAttr, which makes this false.
        attr = enumValue.GetEnumAttr<TAttr, TEnum>();
        return attr is not null;
    }
}
