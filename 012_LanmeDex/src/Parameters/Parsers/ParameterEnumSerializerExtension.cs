/*
 * Tells whether a parameter's serializer, or a given serializer, is the enum serializer and, if
 * so, hands out its EnumList. Otherwise values is null and the result is false.
 */
using LanmeDex.Types;
using NorleRo.EnumHelpers;

namespace LanmeDex.Parameters.Parsers
{
    public static class ParameterEnumSerializerExtension
    {
        public static bool IsEnum(this Parameter self, out EnumList? values)
            => self.ValueDefinition.Serializer.IsEnumSerializer(out values);

        public static bool IsEnumSerializer(this ParameterSerializerBase self, out EnumList? values)
        {
            if (self is ParameterEnumSerializer enumSer)
            {
                values = enumSer.Values;
                return true;
            }

            values = default;
            return false;
        }
    }
}
