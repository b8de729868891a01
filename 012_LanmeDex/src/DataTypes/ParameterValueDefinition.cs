/*
 * Wraps a parameter serializer and passes its name, byte order and length straight through, so
 * these three values always match the serializer given at construction.
 */
using LanmeDex.Parameters;
using NorleRo.Classes;
using NorleRo.Interfaces;

namespace LanmeDex.DataTypes
{
    public class ParameterValueDefinition : IHasName
    {
        public string Name => Serializer.Name;
        public Endian Endian => Serializer.Endian;
        public int Length => Serializer.Length;
        public ParameterSerializerBase Serializer {  get; }
        public ParameterValueDefinition(ParameterSerializerBase serializer)
        {
            Serializer = serializer;
        }
    }
}
