/*
 * Reads a non-public instance property or writes a non-public instance field by name, walking from
 * the runtime type up through each base type, because a lookup on one type does not return private
 * members declared on its bases. The most derived match wins; no match throws
 * MissingMemberException naming the runtime type.
 */
using System.Reflection;

namespace DevUI.Extensions
{
    /// <summary>
    /// Reads and writes members a base class keeps private, by name, searching the object's type
    /// and its base types.
    /// </summary>
    public static class PrivateMemberExtensions
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        public static T GetPrivatePropertyValue<T>(this object self, string propertyName)
        {
            for (var type = self.GetType(); type != null; type = type.BaseType)
            {
                var property = type.GetProperty(propertyName, Private);
                // The cast throws if the value is not a T; a null value yields null for a
                // reference T but throws for a value-type T.
                if (property != null)
                    return (T)property.GetValue(self)!;
            }
            throw new MissingMemberException(self.GetType().FullName, propertyName);
        }

        public static void SetPrivateFieldValue<T>(this object self, string fieldName, T value)
        {
            for (var type = self.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(fieldName, Private);
                if (field != null)
                {
                    // SetValue throws when the value cannot be assigned to the field's type.
                    field.SetValue(self, value);
                    return;
                }
            }
            throw new MissingMemberException(self.GetType().FullName, fieldName);
        }
    }
}
