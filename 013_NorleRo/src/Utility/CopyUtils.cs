/*
 * Copies members between objects by reflection: it creates a new instance with the parameterless
 * constructor, then copies every writable property and every field that BindingFlagsSlim.Public
 * selects on the chosen type. Values are assigned as read, so reference-typed members end up
 * shared with the source. CopyInheritedProperties reads only TBase's members, so members that
 * exist only on TCopy keep their constructor defaults.
 */
using System.Reflection;
using NorleRo.Reflexion;

namespace NorleRo.Utility;

public static class CopyUtils
{
    public static TCopy CopyInheritedProperties<TBase, TCopy>(TBase source) where TCopy : TBase, new()
    {
        Type baseType = typeof(TBase);
        TCopy copy = new TCopy();

        // Read-only properties are skipped because SetValue on them would throw.
        foreach (PropertyInfo property in baseType.GetProperties(BindingFlagsSlim.Public).Where(p => p.CanWrite))
        {
            property.SetValue(copy, property.GetValue(source));
        }

        foreach (FieldInfo field in baseType.GetFields(BindingFlagsSlim.Public))
        {
            field.SetValue(copy, field.GetValue(source));
        }

        return copy;
    }

    public static TCopy Copy<TCopy>(TCopy source) where TCopy : new()
    {
        Type baseType = typeof(TCopy);
        TCopy copy = new TCopy();

        foreach (PropertyInfo property in baseType.GetProperties(BindingFlagsSlim.Public).Where(p => p.CanWrite))
        {
            property.SetValue(copy, property.GetValue(source));
        }

        foreach (FieldInfo field in baseType.GetFields(BindingFlagsSlim.Public))
        {
            field.SetValue(copy, field.GetValue(source));
        }

        return copy;
    }
}
