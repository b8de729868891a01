/*
 * Wraps a type's reflected fields and properties in uniform FieldProp entries, each holding a
 * name, a member type, the reflection member and get/set delegates, so callers can treat both
 * kinds alike. GetFieldProps builds these entries, and its generic overload filters them by member
 * type. Retrieve reads every entry from one instance, and TryGetAttribute branches on the kind of
 * member behind an entry.
 */
using System;
using NorleRo.Linq;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace NorleRo.Reflexion;

public static class FieldPropExtensions
{
    /// <summary>
    /// The getter calls inside Select run only when the result is enumerated, not when Retrieve is
    /// called.
    /// </summary>
    public static IEnumerable<TValue> Retrieve<TValue>(this IEnumerable<FieldProp> self, object instance) =>
        self.Select(v => v.GetValue(instance)).SelectType<TValue>();

    public static IEnumerable<FieldProp> GetFieldProps(this Type self, BindingFlags flags)
    {
        var fields = self.GetFields(flags).Select(info => new FieldProp()
        {
            Name = info.Name,
            Reference = info,
            Type = info.FieldType,
            GetValue = obj => info.GetValue(obj),
            SetValue = (instance, value) => info.SetValue(instance, value)
        });
        // Only property entries set IsPublic, taken from the getter (or the setter when there is
        // no getter); field entries keep its
        // default.
        var properties = self.GetProperties(flags).Select(info => new FieldProp()
        {
            Name = info.Name,
            IsPublic = (info.GetMethod ?? info.SetMethod).IsPublic,
            Reference = info,
            Type = info.PropertyType,
            GetValue = obj => info.GetValue(obj),
            SetValue = (instance, value) => info.SetValue(instance, value)
        });

        // Properties come before fields. Each enumeration builds new FieldProp objects.
        return properties.Concat(fields);
    }

    /// <summary>
    /// ToArray builds the entries once, before they are filtered with Is&lt;TSearchType&gt;.
    /// </summary>
    public static IEnumerable<FieldProp> GetFieldProps<TSearchType>(this Type self, BindingFlags flags) =>
        GetFieldProps(self, flags).ToArray().Where(p => p.Type.Is<TSearchType>());

    public static bool TryGetAttribute<TAttribute>(this FieldProp self, out TAttribute attr)
        where TAttribute : Attribute
    {
        if (self.Reference is FieldInfo field) return field.TryGetAttribute(out attr);
        if (self.Reference is PropertyInfo property) return property.TryGetAttribute(out attr);

        // An entry whose Reference is neither a field nor a property reports no attribute.
        attr = null;
        return false;
    }
}
