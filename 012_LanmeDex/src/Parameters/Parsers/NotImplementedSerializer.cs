/*
 * Placeholder serializer. Reading gives the raw bytes' own text, writing always fails with a fixed
 * message, and ParameterSerializerTest skips it. Name includes the runtime type's name, and Length
 * defaults to 0.
 */
using NorleRo.Classes;
using NorleRo.Parsers;
using NorleRo.Types;

namespace LanmeDex.Parameters.Parsers
{
    public class NotImplementedSerializer : ParameterSerializerBase
    {
        public override string Name => "Not implemented " + this.GetType().Name;
        public NotImplementedSerializer() : this(0)
        {
        }

        public NotImplementedSerializer(int length) { this.Length = length; }

        public override string Deserialize(ByteArray input) => $"{input}";

        public override ParseResult<ByteArray> Serialize(string input) => $"Serialization not supported";
    }
}
