/*
 * Converts a parameter's raw bytes to text and back. ParameterSerializerBase sets the contract:
 * Deserialize turns bytes into text, and Serialize turns text into bytes or an error message. The
 * two abstract bases route both directions through a typed value, Parse then Encode on the way in
 * and Decode then ToString on the way out. ParameterBaseTypeSerializer also strips the unit and
 * checks range and byte length. ValueCoding is the scaling pair held in Factor, and
 * ParameterSerializerTest runs each serializer's round-trip self-test over a parameter list.
 */
using System.Diagnostics;
using LanmeDex.Data;
using LanmeDex.Types;
using NorleRo.Classes;
using NorleRo.EnumHelpers;
using NorleRo.Interfaces;
using NorleRo.Linq;
using NorleRo.Parsers;
using NorleRo.Types;

namespace LanmeDex.Parameters
{
    public abstract class ParameterSerializerBase : IHasName, SerializerFeatures.HasLength
    {
        public virtual string Name { get; }
        public virtual int Length { get; set; }
        /// <summary>
        /// Default self-test result: the message is returned as the validation result, so a
        /// serializer that does not override this shows up in ParameterSerializerTest with that
        /// text.
        /// </summary>
        internal virtual Validation _testInput(ByteArray input) => "Input test has not been implemented";
        public virtual Endian Endian { get; set; } = Endian.Little;
        public string PriroroValueType { get; internal set; } = "";

        public abstract string Deserialize(ByteArray input);
        public abstract ParseResult<ByteArray> Serialize(string input);
    }
    public class ParameterSerializerTest
    {
        [DebuggerDisplay("{Parameter.Name} : {Message}")]
        public record Error(Parameter Parameter, string Message);
        /// <summary>
        /// Lazy iterator: nothing is checked until the result is enumerated. Placeholder
        /// serializers are skipped, so only parameters with a real serializer can produce errors,
        /// at most one per parameter.
        /// </summary>
        public IEnumerable<Error> TestSerializers(ParameterList config)
        {
            foreach (var param in config)
            {
                var input = param.Value.Data;
                var ser = param.ValueDefinition.Serializer;
                if (ser is not Parsers.NotImplementedSerializer
                    && ser._testInput(input).Failed(out var msg))
                {
                    yield return new Error(param, "Conversion Error: " + msg);
                }
                                
            }

        }
    }

    public abstract class ParameterObjectSerializer<TObject> : ParameterSerializerBase, SerializerFeatures.IntermediateSerializer<TObject>
    {
        public abstract ParseResult<TObject> Parse(string input);

        public abstract TObject Decode(ByteArray source);
        public abstract ByteArray Encode(TObject target);
        public IConvertable<ByteArray, TObject> Intermediate => this;

        public override sealed string Deserialize(ByteArray input)
        {
            var obj = Decode(input);
            return ToString(obj);
        }

        public override sealed ParseResult<ByteArray> Serialize(string input)
        {
            var obj = Parse(input);

            if (obj.Failed(out var msg))
                return msg;

            return Encode(obj.Value);
        }

        public virtual string ToString(TObject value)
            => value!.ToString()!;

        /// <summary>
        /// Round-trip check: the bytes must have exactly Length entries, and decoding then
        /// re-encoding them must give the same bytes back. A lossy Decode/Encode pair fails with
        /// both byte forms in the message.
        /// </summary>
        internal override Validation _testInput(ByteArray input)
        {
            if (input.Length != Length)
                return "Input lenght does not match";

            var obj = Decode(input);
            var rec = Encode(obj);
            if (!input.SequenceEqual(rec))
                return $"{input} != {rec}";
            return true;
        }
    }

    public abstract class ParameterBaseTypeSerializer<TBaseType> : ParameterSerializerBase, SerializerFeatures.IntermediateSerializer<TBaseType>, SerializerFeatures.HasFactor<TBaseType>, SerializerFeatures.HasUnit
    {
        public abstract TBaseType Decode(ByteArray source);
        public abstract ByteArray Encode(TBaseType target);
        public abstract ParseResult<TBaseType> Parse(string input);

        public ValueCoding<TBaseType> Factor { get; set; } = new(i => i, i => i);

        public virtual Validator<TBaseType> RangeCheck { get; set; } = (_) => true;

        public virtual string Unit { get; set; } = string.Empty;
        public IConvertable<ByteArray, TBaseType> Intermediate => this;

        /// <summary>
        /// Steps run in this order: strip the unit, parse, range check, encode, length check. Any
        /// exception from encoding becomes its message instead of propagating. With Unit "V", "12
        /// V" loses the "V" and then the trailing space before Parse sees "12".
        /// </summary>
        public override ParseResult<ByteArray> Serialize(string input)
        {
            if (input.EndsWith(Unit))
                input = input.TrimEnd(Unit).TrimEnd();
            var parsing = Parse(input);
            if (parsing.Failed(out var parsingError))
                return parsingError;

            // RangeCheck sees the typed value; Encode applies the Factor scaling.
            var encoded = parsing.Value;
            if (RangeCheck.Invoke(encoded).Failed(out var validationerror))
                return validationerror;

            try
            {
                var bytearray = Intermediate.Encode(encoded);
                if (bytearray.Length != Length)
                    return $"Resulting Value {bytearray} does not fit lenght requirenments of {Length}";
                return bytearray;
            }
            catch (Exception x)
            {
                return x.Message;
            }
        }

        public override string Deserialize(ByteArray input)
        {
            // Decode applies Factor.Decode, so the text shows the typed value.
            var intermediate = Intermediate.Decode(input);
            // Resolves to the one-argument ToString overload, so the text carries no unit.
            return ToString(intermediate);
        }

        public virtual string ToString(TBaseType intermediate) => intermediate!.ToString()!;
        /// <summary>
        /// Appends the unit after a space only when printUnit is set and Unit is not empty, e.g.
        /// Unit "V" turns "3" into "3 V".
        /// </summary>
        public string ToString(TBaseType intermediate, bool printUnit = true) => printUnit && Unit != "" ? $"{ToString(intermediate)} {Unit}" : ToString(intermediate);

        /// <summary>
        /// Same round trip as the object serializer; RangeCheck is not applied here.
        /// </summary>
        internal override Validation _testInput(ByteArray input)
        {
            if (input.Length != Length)
                return "Input lenght does not match";

            var intermediate = Decode(input);
            var rec = Encode(intermediate);
            if (!input.SequenceEqual(rec))
                return $"{input} != {rec}";
            return true;
        }

    }

    /// <summary>
    /// Pair of transforms between stored and shown values, identity by default. The Decoding,
    /// Encoding and Description texts take no part in Decode or Encode.
    /// </summary>
    public class ValueCoding<TValue>
    {
        public ValueCoding() : this(i => i, i => i) { }
        public string Decoding = "";
        public string Encoding = "";
        public string Description { get; set; } = "Description";

        private Func<TValue, TValue> _decode;
        private Func<TValue, TValue> _encode;

        public ValueCoding(Func<TValue, TValue> Decode, Func<TValue, TValue> Encode)
        {
            _decode = Decode;
            _encode = Encode;
        }

        public TValue Decode(TValue input) => _decode.Invoke(input);
        public TValue Encode(TValue input) => _encode.Invoke(input);
    }
}
