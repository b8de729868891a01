using System;
using NorleRo.Classes;
using NorleRo.Parsers;
using NorleRo.Types;
using NorleRo.Interfaces;

namespace LanmeDex.Parameters;

/// <summary>
/// Serializer that parses text straight into the intermediate type and writes it back out with
/// ToString.
/// </summary>
public abstract class FullIntermediateSerializer<TIntermediate> :
    ConvertableSerializerBase<TIntermediate>
{
    /// <summary>
    /// Full Parsing method for serializing a string represenation into a byte array
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    protected abstract ParseResult<TIntermediate> SerializeIntermediate(String input);

    /// <summary>
    /// An empty string fails with "Empty value" before the subclass parser is called.
    /// </summary>
    public sealed override Parser<TIntermediate> IntermediateParser => new(val => {
                                                                                   if (val == "") { return new ParseResult<TIntermediate>(false) { Message = "Empty value" }; }
                                                                                   else return SerializeIntermediate(val);
                                                                               });
    public override string ToString(TIntermediate intermediate) => intermediate.ToString();
}

public abstract class ConvertableSerializerBase<TBaseType> : 
    ParameterSerializerBase<TBaseType>, 
    IConvertable<ByteArray, TBaseType>
{
    /// <summary>
    /// Forward conversion function from byte array to target type
    /// </summary>
    /// <param name="array"></param>
    /// <returns></returns>
    protected abstract TBaseType FromByteArray(ByteArray array);

    /// <summary>
    /// Backwards conversion function from Target type to byte array
    /// </summary>
    /// <param name="intermediate"></param>
    /// <returns></returns>
    protected abstract ByteArray ToByteArray(TBaseType intermediate);

    /// <summary>
    /// The default name is taken from the target type, e.g. "Struct of Int32".
    /// </summary>
    public override string Name => $"Struct of {typeof(TBaseType).Name}";

    /// <summary>
    /// The serializer itself does the byte conversion, so subclasses cannot replace it.
    /// </summary>
    public sealed override IConvertable<ByteArray, TBaseType> Intermediate => this;
    public Cast<ByteArray, TBaseType> ToTarget => new Cast<ByteArray, TBaseType>(FromByteArray);
    public Cast<TBaseType, ByteArray> FromTarget => new Cast<TBaseType, ByteArray>(ToByteArray);
}


public abstract class ParameterSerializerBase<TBaseType> : IParameterSerializer<TBaseType>
{

    #region Serializer
    /// <summary>
    /// returns a serializer for intermediate object serializing a string input into a byte array 
    /// using the value encoding and input representation defined by the serializer
    /// </summary>
    public abstract IConvertable<ByteArray, TBaseType> Intermediate { get; } 
    /// <summary>
    /// Order is parse, range check, encode, then convert to bytes; the range check sees the value
    /// before it is encoded.
    /// </summary>
    public ParseResult<ByteArray> Serialize(string input)
    {
        ParseResult<TBaseType> intermediate = IntermediateParser(input);
        // Stops at the first failure and returns its message as the failed result.
        if (intermediate.Failed(out string msg)) return msg;

        if (ValueRangeCheck.Failed(intermediate.Value, out msg)) return msg;

        TBaseType encoded = Coding.Encode(intermediate.Value);
        return Intermediate.FromTarget(encoded);
    }

    /// <summary>
    /// returns a serializer for intermediate object serializing a string input into a byte array 
    /// using the value encoding and input representation defined by the serializer
    /// </summary>
    public abstract Parser<TBaseType> IntermediateParser { get; } 
    #endregion

    public abstract string Name { get; }
    /// <summary>
    /// Every value passes unless a subclass overrides this.
    /// </summary>
    public virtual Validation<TBaseType> ValueRangeCheck { get; } = b => true;

    #region Deserializer
    /// <summary>
    /// The reverse of Serialize: convert the bytes, decode, then format as text.
    /// </summary>
    public string Deserialize(ByteArray input)
    {
        TBaseType value = Intermediate.ToTarget(input);
        value = Coding.Decode(value);
        return ToString(value);
    }
    public abstract string ToString(TBaseType intermediate); 
    #endregion

    /// <summary>
    /// Must be set before Serialize or Deserialize is called, because both use it.
    /// </summary>
    public ValueCoding<TBaseType> Coding { get; set ; }
    public abstract int Length { get; internal set; }
    public virtual Endian Endian { get; } 
}
