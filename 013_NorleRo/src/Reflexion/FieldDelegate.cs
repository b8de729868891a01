/*
 * Builds object-typed getter and setter delegates for a field. The plain virtual methods go
 * through FieldInfo.GetValue and SetValue. The generic pairs compile an expression tree into a
 * typed lambda and wrap it with casts to and from object. The protected TTarget overloads choose
 * the compiled path when the field type is in a fixed list and fall back to reflection otherwise.
 */
using System.Linq.Expressions;
using System.Reflection;

using NorleRo.Classes;

namespace NorleRo.Reflexion;
public class FieldDelegate
{
    public virtual SetterDelegate CreateSetter(FieldInfo info)
    {
        return new((instance, value) => info.SetValue(instance, value));
    }

    public virtual GetterDelegate CreateGetter(FieldInfo info)
    {
        return new((instance) => info.GetValue(instance));
    }

    /// <summary>
    /// Each call compiles a new lambda, so keep the result to reuse it. Building the tree throws if
    /// the field is not reachable on TTarget or its type is not TPropType.
    /// </summary>
    public virtual GetterDelegate CreateGetter<TTarget, TPropType>(FieldInfo info)
    {
        var instance = Expression.Parameter(typeof(TTarget), "instance");
        var propertyAccess = Expression.Field(instance, info);

        var getter = Expression.Lambda<Func<TTarget, TPropType>>(propertyAccess, instance)
            .Compile();

        // Value-type results are boxed into object; the ! only quiets the nullable warning.
        return new((instance) => getter((TTarget)instance)!);
    }

    public virtual SetterDelegate CreateSetter<TTarget, TPropType>(FieldInfo info)
    {
        var targetInstance = Expression.Parameter(typeof(TTarget), "obj");
        var value = Expression.Parameter(typeof(TPropType), "value");

        var fieldAccess = Expression.Field(targetInstance, info);
        var assignment = Expression.Assign(fieldAccess, value);

        // Create the lambda expression that assigns the value to the field
        var setter = Expression.Lambda<Action<TTarget, TPropType>>(assignment, targetInstance, value)
            .Compile();

        // Return a delegate that accepts instance and value as object types
        return new((instance, value) =>
        {
            // A wrongly typed instance or value throws InvalidCastException here, and a null value
            // unboxed to a value type such as int throws.
            setter((TTarget)instance, (TPropType)value);
        });
    }

    /// <summary>
    /// Matching uses exact type equality, so bool, char, float, enums, nullable types and
    /// subclasses of the listed types all take the reflection path.
    /// </summary>
    protected SetterDelegate CreateSetter<TTarget>(FieldInfo info)
    {
        var type = info.FieldType;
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
        return CreateSetter(info);
    }

    /// <summary>
    /// This list mirrors the setter's, so a field's getter and setter use the same kind of path.
    /// </summary>
    protected GetterDelegate CreateGetter<TTarget>(FieldInfo info)
    {
        var type = info.FieldType;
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
        return CreateGetter(info);
    }
}
