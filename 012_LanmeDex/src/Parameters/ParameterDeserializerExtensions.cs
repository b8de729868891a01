/*
 * Reads a parameter's stored bytes as an int when its serializer is a ParameterNumberSerializer,
 * which includes the enum serializer derived from it; otherwise it returns false with value 0.
 */
using LanmeDex.Parameters.Parsers;
using LanmeDex.Types;
using NorleRo.Classes;

namespace LanmeDex.Parameters
{
    public static class ParameterDeserializerExtensions
    {
        public static bool TryAsNumber(this Parameter<ParameterValue> self, out int value)
        {
            if (self.ValueDefinition.Serializer is ParameterNumberSerializer ser)
            {
                value = ser.Intermediate.Decode(self.Value.Data);
                return true;
            }
            value = 0;
            return false;
        }
    }
}
