using LanmeDex.DataSerializers;
using NorleRo.Classes;
using NorleRo.Extensions;
using NorleRo.Interfaces;
using System.Collections.Generic;

namespace LanmeDex.Data;

/// <summary>
/// Serializes & DeSerializes data packages depending on its type
/// </summary>
public class DRANOVEXDataSerializer : IDataDeserializer
{
    private FieldDeserializer deserializer;

    internal DRANOVEXDataSerializer(FieldDeserializer deserializer)
    {
        this.deserializer = deserializer;
    }

    public Type ModelType                   => deserializer.ModelType;
    public int ItemLength                   => deserializer.ItemLength;
    public IPageAlignment PageAlignment     => deserializer.PageAlignment;
    public DataBatcher? DataBatcher {get;set;} 

    /// <summary>
    /// This forwards to the inner deserializer. A DRANOVEXDataDeserializer there uses its own
    /// DataBatcher in place of the one passed in.
    /// </summary>
    public IEnumerable<DRANOVEXData> Deserialize(ByteArray array, DataBatcher batcher) => deserializer.Deserialize(array, batcher);

    public ByteArray SerializeData(DRANOVEXData data)
    {
        // Properties must be written into the field before GetPage reads it. Otherwise the bytes
        // come from the field's old values.
        data.SerializeProperties(); 
        return deserializer.Field.Serializer(data.GetPage());
    }
}
