using System.Collections.Generic;
using LanmeDex.Data;
using LanmeDex.DeviceConfiguration;
using LanmeDex.Logging;
using NorleRo.Classes;
using NorleRo.Reflexion;
using static NorleRo.Reflexion.TypePredicateExtensions;

namespace LanmeDex.DataSerializers;

public interface IFieldData
{
    /// <summary>
    /// The type of the resulting data item
    /// </summary>
    System.Type ModelType { get; }

    public static Validation<IDataDeserializer> GetDeserializer<T>() => GetDeserializer(typeof(T));

    /// <summary>
    /// Builds a decoder for a page type that converts itself into model data. The type must be a
    /// ByteField page with a parameterless constructor, because an instance is created only to read
    /// ModelType.
    /// </summary>
    public static Validation<IDataDeserializer> GetDeserializer(System.Type t)
    {
        var field = ByteField.CreateConstructor(t);
        if (field.Failed(out string error))
        {
            return error;
        }
        if (!t.Is<IFieldData>())
        {
            return $"{t.Name} is not a {nameof(IFieldData)}";
        }
        // The type check above guarantees that this cast succeeds.
        var instance = (IFieldData) System.Activator.CreateInstance(t)!;
        var pageAlignment = IPageAlignment.GetAlignment(t);
        if (pageAlignment.Failed(out error))
        {
            return error;
        }
        // Single is checked first, so a type implementing both interfaces gets the
        // one-record-per-page decoder.
        if (t.Is<Single>())
        {
            return new FieldDeserializer.Single
            {
                Field = (ByteFieldCtor)field,
                ModelType = instance.ModelType,
                PageAlignment = pageAlignment.Value
            };
        }
        if (t.Is<Samples>())
        {
            return new FieldDeserializer.Samples
            {
                Field = (ByteFieldCtor)field,
                ModelType = instance.ModelType,
                PageAlignment = pageAlignment.Value
            };
        }
        return $"{t.Name} is a not supported {nameof(IFieldData)}";
    }

    public interface Single : IFieldData
    {
        DRANOVEXData GetData();
    }

    public interface Samples : IFieldData
    {
        IEnumerable<DRANOVEXData> GetSamples();
    }
}

/// <summary>
/// Base class for decoders whose page type turns itself into data. ModelType comes from the
/// IFieldData instance, not from the page type.
/// </summary>
public abstract class FieldDeserializer : IDataDeserializer
{
    public ByteFieldCtor Field { get; init; } = new();

    public DataBatcher? DataBatcher { get; set; }

    public System.Type ModelType { get; init; } = null!;

    public int ItemLength => Field.ItemLength;

    public required IPageAlignment PageAlignment { get; init; } = null!;

    public abstract IEnumerable<DRANOVEXData> Deserialize(ByteArray array, DataBatcher batcher);

    internal class Single : FieldDeserializer
    {
        public override IEnumerable<DRANOVEXData> Deserialize(ByteArray array, DataBatcher batcher)
        {
            // If the caller passes null, the decoder uses its own batcher, and failing that, one
            // item per data chunk from the alignment.
            batcher ??= DataBatcher ?? DataBatchers.ItemBatcher(PageAlignment.DataSize, PageAlignment.PageSize);
            foreach (var x in batcher(array))
            {
                // Every batch gets a fresh page object, so records share no state.
                var obj = Field.CreateNew();
                Field.Setter(x, obj);
                var deserializable = obj as IFieldData.Single;
                if (ByteFieldSerializerExtensions.LogDeserialization)
                {
                    Log.Debug($"{Field.PageType.Name} {x}: \n{NorleRo.Classes.ByteField.Print(obj)}");
                }
                yield return deserializable!.GetData();
            }
        }
    }

    internal class Samples : FieldDeserializer
    {
        public override IEnumerable<DRANOVEXData> Deserialize(ByteArray array, DataBatcher batcher)
        {
            batcher ??= DataBatcher ?? DataBatchers.ItemBatcher(PageAlignment.DataSize, PageAlignment.PageSize);
            foreach (var x in batcher(array))
            {
                var obj = Field.CreateNew();
                Field.Setter(x, obj);
                if (ByteFieldSerializerExtensions.LogDeserialization)
                {
                    Log.Debug($"{Field.PageType.Name} {x}: \n{NorleRo.Classes.ByteField.Print(obj)}");
                }
                var data = obj as IFieldData.Samples;
                // A single page can expand into zero or more records, and they are yielded in
                // order as they are produced.
                foreach (var d in data!.GetSamples())
                {
                    yield return d;
                }
            }
        }
    }
}
