using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Reflexion;
using static NorleRo.Reflexion.TypePredicateExtensions;

namespace LanmeDex.DataSerializers;

/// <summary>
/// Chooses a decoder for a data model type. Field-data types get a field decoder, and DRANOVEXData
/// types get a DRANOVEXDataDeserializer built from the analyzed page type.
/// </summary>
public interface IDataDeserializer
{
    private static DataModelAnalyzer modelAnalyzer = new();

    System.Type ModelType { get; }

    int ItemLength { get; }

    IPageAlignment PageAlignment { get; }

    DataBatcher? DataBatcher { get; set; }

    IEnumerable<DRANOVEXData> Deserialize(ByteArray array, DataBatcher batcher);

    public static Validation<IDataDeserializer> GetDeserializer(DataMap map)
    {
        // The map's own batcher replaces the default only when one is set. Otherwise the batcher
        // chosen for the implementation type stays.
        var res = GetDeserializer(map.Implementation);
        if (res.Failed(out var error))
        {
            return error;
        }
        if (map.DataBatcher != null)
        {
            res.Value.DataBatcher = map.DataBatcher;
        }
        return res;
    }

    public static Validation<IDataDeserializer> GetDeserializer(System.Type t)
    {
        // Field-data types skip the model analysis below and take the IFieldData route.
        if (t.Is<IFieldData>())
        {
            return IFieldData.GetDeserializer(t);
        }
        var res = modelAnalyzer.AnalyzeData(t, null);
        if (res.Failed(out var error))
        {
            return error;
        }
        // Analysis runs before this type check, so an analysis error is reported in preference to
        // a type mismatch.
        if (!t.Is<DRANOVEXData>())
        {
            return $"{t.Name} is not of type DRANOVEXData";
        }
        var fieldCtor = ByteField.CreateConstructor(res.Value.PageType);
        if (fieldCtor.Failed(out error))
        {
            return error;
        }
        var pageAlignment = IPageAlignment.GetAlignment(t);
        if (pageAlignment.Failed(out error))
        {
            return error;
        }
        return new DRANOVEXDataDeserializer
        {
            Field = (ByteFieldCtor)fieldCtor,
            ModelType = t,
            PageAlignment = pageAlignment.Value,
            DataBatcher = DataBatchers.DefaultBatcher((ByteFieldCtor)fieldCtor)
        };
    }

    public static Validation<IDataDeserializer> GetDeserializer<T>() => GetDeserializer(typeof(T));

    public static Validation<DRANOVEXDataSerializer> GetSerializer<TData>() => GetSerializer(typeof(TData));

    public static Validation<DRANOVEXDataSerializer> GetSerializer(System.Type type)
    {
        var result = GetDeserializer(type);
        if (result.Failed(out var error))
        {
            return error;
        }
        var value = result.Value;
        // A field-data type yields a FieldDeserializer. Any other deserializer gives null here,
        // and the serializer is built with that null.
        return new DRANOVEXDataSerializer(value as FieldDeserializer);
    }

    /// <summary>
    /// Fallback decoder: whatever the input, it yields exactly one DRANOVEXData.Empty.
    /// </summary>
    private class Null : IDataDeserializer
    {
        public System.Type ModelType => typeof(DRANOVEXData);

        public int ItemLength => 0;

        public IPageAlignment PageAlignment => IPageAlignment.Empty;

        public DataBatcher? DataBatcher { get; set; }

        public IEnumerable<DRANOVEXData> Deserialize(ByteArray array, DataBatcher batcher)
        {
            yield return DRANOVEXData.Empty;
        }
    }

    public static IDataDeserializer Empty { get; } = new Null();
}

public static class DeserializerExtensions
{
    public static TData? DeserializeItem<TData>(this IDataDeserializer self, ByteArray input) where TData : DRANOVEXData
    {
        var result = self.Deserialize<TData>(input);
        // The sequence is lazy, so Any followed by First decodes the start of the input twice.
        return result.Any() ? result.First() : null;
    }

    public static IEnumerable<DRANOVEXData> Deserialize(this IDataDeserializer self, ByteArray input) =>
        self.Deserialize(input, self.DataBatcher ?? DataBatchers.DefaultBatcher(self));

    public static IEnumerable<TData> Deserialize<TData>(this IDataDeserializer deserializer, ByteArray input)
        where TData : DRANOVEXData => deserializer.Deserialize(input).SelectType<TData>();
}
