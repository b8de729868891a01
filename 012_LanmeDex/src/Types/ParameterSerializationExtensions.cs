using LanmeDex.Data;
using LanmeDex.Parameters;
using static LanmeDex.Parameters.SerializerFeatures;
using LanmeDex.Serialization;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Parsers;

namespace LanmeDex.Types
{
    public static class ParameterSerializationExtensions
    {
        /// <summary>
        /// This shared serializer is used only by the ByteArray overload of AddParameterValue.
        /// </summary>
        static ParameterSerializer serializer = new();

        /// <summary>
        /// Serializes a string as a the inteding Parameter, using <see cref="Parameter.ValueDefinition"/>s serializer
        /// </summary>
        /// <param name="self"></param>
        /// <param name="input">A string represenation of the expected value type-conversion methods used will vary
        /// between implementations of <see cref="ParameterSerializerBase{TValue}"/>
        /// </param>
        /// <returns></returns>
        public static ParseResult<ByteArray> Serialize(this Parameter self, string input)
            => self.ValueDefinition.Serializer.Serialize(input);

        /// <summary>
        /// Deserializes a <see cref="ByteArray"/> as a the inteding Parameter, using <see cref="Parameter.ValueDefinition"/>s serializer
        /// </summary>
        /// <param name="self"></param>
        /// <param name="input"></param>
        /// <returns>A string represenation of the expected value type-conversion methods used will vary
        /// between implementations of <see cref="ParameterSerializerBase{TValue}"/>
        /// </returns>
        public static string Deserialize(this Parameter self, ByteArray input)
            => self.ValueDefinition.Serializer.Deserialize(input);
        /// <summary>
        /// Creates a <see cref="Parameter{ParameterValue}"/> setting it to a raw <see cref="ByteArray"/>,
        /// with an associated text
        /// </summary>
        /// <param name="self">the base Parameter construction value</param>
        /// <param name="value">the Parameter value</param>
        /// <param name="text">its associated text representation</param>
        /// <returns></returns>
        public static Parameter<ParameterValue> AddParameterValue(this Parameter self, ByteArray value, string text)
            => self.AddValue<ParameterValue>(new (value, text));

        /// <summary>
        /// Creates a <see cref="Parameter{ParameterValue}"/>, using the <see cref="Parameter.ValueDefinition"/>s serializer
        /// to attempt to serializer the received information.<br />
        /// Throws <exception cref="Exception"></exception> if not compatible with the <see cref="Parameter.ValueDefinition"/>s serializer
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="self"></param>
        /// <param name="value">The typed value to be serialized</param>
        /// <returns></returns>
        /// <exception cref="Exception">Thrown when the parameter can not be serialized with this serializer</exception>
        public static Parameter<ParameterValue> AddParameterValue<TValue>(this Parameter self, TValue value)
        {
            // Only a serializer that implements IntermediateSerializer for exactly TValue is
            // accepted; any other throws, which means a value of the wrong type fails at run time,
            // not at compile time.
            if ((self.ValueDefinition.Serializer is not IntermediateSerializer<TValue> serializer))
                throw new Exception("Incompatible Parameters");
            // The raw bytes come from serializer.Intermediate and the text from
            // serializer.ToString, so both describe the same value.
            return self.AddValue(new ParameterValue
            (
                serializer.Intermediate.Encode(value),
                serializer.ToString(value)
            ));
        }
        /// <summary>
        /// Creates a <see cref="Parameter{ParameterValue}"/> with a enum type
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="self"> the base parameter</param>
        /// <param name="value"> a C# enum to associate with this option</param>
        /// <returns></returns>
        public static Parameter<ParameterValue> AddParameterEnumValue<TEnum>(this Parameter self, TEnum value)
            where TEnum : Enum
        {
            // The enum is first converted to its underlying value, so the serializer must accept
            // that integer type, or the overload above throws.
            var asInt = Enums.GetValue(value);
            return self.AddParameterValue(asInt);
        }
        /// <summary>
        /// Additional overload, which deserializes the <see cref="ByteArray"/> to create the <see cref="Parameter{ParameterValue}"/>.
        /// This method does not require <paramref name="Value"/> to be the correct length, as it will be conformed to the
        /// <see cref="ValueDefinition.Length"/>.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        public static Parameter<ParameterValue> AddParameterValue(this Parameter self, ByteArray Value)
        {
            // trim or pad the byte count to the expected len
            Value = (ByteArray)Value
                .Edit()
                .SetLength(self.ValueDefinition.Length);
            // The bytes are first trimmed or padded to ValueDefinition.Length, then decoded
            // through the shared serializer by the parameter's ID. The result is cast to
            // Parameter<ParameterValue>, so a different result type throws.
            return (Parameter<ParameterValue>)serializer.Deserialize(self.ID, Value);
        }
    }
}
