/*
 * Builds getter and setter delegates for a property. The untyped base wraps PropertyInfo.GetValue
 * and SetValue. PropertyDelegate<TTarget> routes through the protected type switch, which binds
 * the accessor method as a Func<TTarget, T> or Action<TTarget, T> for the listed integer, string
 * and byte types. Any other property type falls back to reflection. Callers then invoke the
 * returned delegates with an object instance that must cast to TTarget.
 */
using System.Linq.Expressions;
using System.Reflection;

using NorleRo.Classes;

namespace NorleRo.Reflexion;
public sealed class PropertyDelegate<TTarget> : PropertyDelegate
{
    /// <summary>
    /// Replaces the reflection getter with the typed switch, so a property of a listed type gets a
    /// directly bound accessor.
    /// </summary>
    public override GetterDelegate CreateGetter(PropertyInfo info)
    {
        return base.CreateGetter<TTarget>(info);
    }

    public override SetterDelegate CreateSetter(PropertyInfo info)
    {
        return base.CreateSetter<TTarget>(info);
    }
}
public class PropertyDelegate
{
    public virtual SetterDelegate CreateSetter(PropertyInfo info)
    {
        return new((instance, value) => info.SetValue(instance, value));
    }
    public virtual GetterDelegate CreateGetter(PropertyInfo info)
    {
        return new((instance) => info.GetValue(instance));
    }
    public virtual GetterDelegate CreateGetter<TTarget, TPropType>(PropertyInfo info)
    {
        // Non-public getters are bound as well; a missing getter falls back to reflection.
        // CreateDelegate throws when TTarget or TPropType do not match the accessor signature.
        var getMethod = info.GetGetMethod(true);
        if (getMethod == null) return new((instance) => info.GetValue(instance));
        var getter = getMethod.CreateDelegate<Func<TTarget, TPropType>>();
        // The instance is cast to TTarget on every call, so a wrong instance type fails with
        // InvalidCastException when the delegate runs, not when it is built.
        return new((instance) => getter((TTarget)instance)!);
    }
    public virtual SetterDelegate CreateSetter<TTarget, TPropType>(PropertyInfo info)
    {
        // Same rule for the setter: a non-public set accessor is bound, a missing one falls back
        // to reflection.
        var setMethod = info.GetSetMethod(true);
        if (setMethod == null) return new((instance, value) => info.SetValue(instance, value));
        var setter = setMethod.CreateDelegate<Action<TTarget, TPropType>>();
        // Unboxing a null element to a value-type TPropType throws NullReferenceException, so null
        // can only be written to string, ByteArray or byte[] properties here.
        return new((instance, element) => setter((TTarget)instance, (TPropType)element));
    }

    /// <summary>
    /// Only exact type matches count: an int? or enum property, or one typed as a subclass of
    /// ByteArray, falls through to the reflection setter.
    /// </summary>
    protected SetterDelegate CreateSetter<TTarget>(PropertyInfo info)
    {
        var type = info.PropertyType;
        if (type == typeof(byte)) return CreateSetter<TTarget, byte>(info);
        if (type == typeof(sbyte)) return CreateSetter<TTarget, sbyte>(info);

        if (type == typeof(int)) return CreateSetter<TTarget, int>(info);
        if (type == typeof(uint)) return CreateSetter<TTarget, uint>(info);
        if (type == typeof(short)) return CreateSetter<TTarget, short>(info);
        if (type == typeof(ushort)) return CreateSetter<TTarget, ushort>(info);
        if (type == typeof(long)) return CreateSetter<TTarget, long>(info);
        if (type == typeof(ulong)) return CreateSetter<TTarget, ulong>(info);
        if (type == typeof(string)) return CreateSetter<TTarget, string>(info);
        if (type == typeof(ByteArray)) return CreateSetter<TTarget, ByteArray>(info);
        if (type == typeof(byte[])) return CreateSetter<TTarget, byte[]>(info);

        return new((instance, value) => info.SetValue(instance, value));
    }

    /// <summary>
    /// Mirrors the setter switch above, so a property gets a bound getter exactly when it gets a
    /// bound setter.
    /// </summary>
    protected GetterDelegate CreateGetter<TTarget>(PropertyInfo info)
    {
        var type = info.PropertyType;
        if (type == typeof(byte)) return CreateGetter<TTarget, byte>(info);
        if (type == typeof(sbyte)) return CreateGetter<TTarget, sbyte>(info);

        if (type == typeof(int)) return CreateGetter<TTarget, int>(info);
        if (type == typeof(uint)) return CreateGetter<TTarget, uint>(info);
        if (type == typeof(short)) return CreateGetter<TTarget, short>(info);
        if (type == typeof(ushort)) return CreateGetter<TTarget, ushort>(info);
        if (type == typeof(long)) return CreateGetter<TTarget, long>(info);
        if (type == typeof(ulong)) return CreateGetter<TTarget, ulong>(info);
        if (type == typeof(string)) return CreateGetter<TTarget, string>(info);
        if (type == typeof(ByteArray)) return CreateGetter<TTarget, ByteArray>(info);
        if (type == typeof(byte[])) return CreateGetter<TTarget, byte[]>(info);

        return new((instance) => info.GetValue(instance));
    }
}
