/*
 * Fixes the target type to TTarget and sends both overrides to the protected builders of
 * FieldDelegate, which choose by field type.
 */
using System.Reflection;

namespace NorleRo.Reflexion
{
    public sealed class FieldDelegate<TTarget> : FieldDelegate
    {
        public override GetterDelegate CreateGetter(FieldInfo info)
        {
            return CreateGetter<TTarget>(info);
        }

        public override SetterDelegate CreateSetter(FieldInfo info)
        {
            return CreateSetter<TTarget>(info);
        }
    }
}
