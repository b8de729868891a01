/*
 * Makes a one-level copy of an object's public fields into a fresh instance of its runtime type.
 */
using System.Reflection;
using NorleRo.Reflexion;

namespace NorleRo.Reflections;

public static class DeepCloneUtils
{
    /// <summary>
    /// The runtime type needs a parameterless constructor for Activator.CreateInstance. Among the
    /// fields returned for BindingFlagsSlim.Public, ICloneable values are copied through Clone and
    /// all others are assigned as they are, so their reference-type values are shared with the
    /// original. A null argument throws ArgumentNullException.
    /// </summary>
    public static TValue PublicFields<TValue>(TValue obj)
        where TValue : class
    {
        if (obj is null) throw new ArgumentNullException(nameof(obj));
        Type type = obj.GetType();
        var clone = Activator.CreateInstance(type) as TValue;
        #region Public fields
        FieldInfo[] fieldInfos = type.GetFields(BindingFlagsSlim.Public);
        foreach (FieldInfo fieldInfo in fieldInfos)
        {
            var fieldValue = fieldInfo.GetValue(obj);
            if (fieldValue is ICloneable clonableValue)
            {
                fieldInfo.SetValue(clone, clonableValue.Clone());
            }
            else if (fieldValue is null)
            {
                fieldInfo.SetValue(clone, null);
            }
            else
            {
                fieldInfo.SetValue(clone, fieldValue);
            }
        }
        #endregion
        return clone;
    }
}
