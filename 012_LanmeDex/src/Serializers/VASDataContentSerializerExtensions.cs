/*
 * Turns a raw byte array into pages of DRANOVEXData records. The input is cut into chunks of
 * SectorSize bytes, numbered from a start page, and each chunk is cut again into entries of
 * DataSize bytes. Each entry goes through an IVASDataSerializer, and each chunk's records are
 * wrapped in a VASDataPage. The debug variant keeps each entry's raw bytes beside its result
 * instead of pages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LanmeDex.Data;
using LanmeDex.VASDeviceData.BaseTypes;
using NorleRo.Attributes;
using NorleRo.Classes;
using NorleRo.Linq;
using NorleRo.Parsers;
using NorleRo.Reflexion;
using NorleRo.Types;

namespace LanmeDex.Serializers;

public class VASDataBatcher
{
    readonly IPageAlignment dataInfo;
    readonly int startPage;
    public static IEnumerable<ByteArray> BatchPageEntries(ByteArray page, IPageAlignment DataInfo) => page.Batch(DataInfo.DataSize);
    public static IEnumerable<BatchedBytePage> Batch(int startPage, IPageAlignment DataInfo, ByteArray Input)
    {
        // With SectorSize 256 and startPage 5, bytes 0–255 become page 5 and bytes 256–511 become
        // page 6.
        int batchSize = DataInfo.SectorSize;

        var batched = Input.BatchArray(batchSize);
        // The query captures startPage itself, so a second enumeration counts on from where the
        // first stopped.
        return (from data in batched select new BatchedBytePage(startPage++, data));
    }
    public VASDataBatcher(IPageAlignment DataInfo, int startPage)
    {
        this.startPage = startPage;
        this.dataInfo = DataInfo;
    }

    public IEnumerable<BatchedBytePage> Batch (ByteArray Input) => Batch(startPage, dataInfo, Input);

}
public record BatchedBytePage(int PageNo, ByteArray Value);

public class DebugVASData
{
    public DebugVASData(ByteArray input, DRANOVEXData serialized)
    {
        Input = input;
        Serialized = serialized;
    }

    public ByteArray Input { get; }
    public DRANOVEXData Serialized { get; }
}
public class VASDataArraySerializer
{
    #region Serializing Inputs to DRANOVEXData objects

    public VASDataArraySerializer(IVASDataSerializer definition)
    {
        this.definition = definition;
    }

    public IEnumerable<VASDataPage> Serialize(int startPage, ByteArray Input) => Serialize(startPage, Input, definition);
    public static List<DebugVASData> SerializeDebug<TVASData>(ByteArray input)
    where TVASData : DRANOVEXData
    {
        // TVASData needs a public parameterless constructor. The instance is used only to build
        // the serializer.
        var data = (DRANOVEXData)Activator.CreateInstance(typeof(TVASData));
        DRANOVEXDataSerializer serializer = new DRANOVEXDataSerializer(data);
        var pages = VASDataBatcher.Batch(0, serializer, input);
        var map = (ByteArray bytes) => VASDataBatcher.BatchPageEntries(bytes, serializer)
                                                     .SelectNotNull(arr => { var ret = serializer.Serialize(arr); return ret != null ? new DebugVASData(arr, ret) : null; });
        // Page boundaries are flattened away, so the list holds entries in input order with no
        // page numbers.
        var ret = pages.Select(page => map(page.Value)).Flatten().ToList();

        return ret;
    }

    public static List<VASDataPage> Serialize<TVASData>(ByteArray input)
        where TVASData: DRANOVEXData 
    { 
        var data = (DRANOVEXData)Activator.CreateInstance(typeof(TVASData)); 
        DRANOVEXDataSerializer serializer = new DRANOVEXDataSerializer(data);
        return Serialize(startPage : 0, input, serializer).ToList();
    }


    public static IEnumerable<VASDataPage> Serialize(int startPage, ByteArray Input, IVASDataSerializer definition)
    { 
        var batched = VASDataBatcher.Batch(startPage, definition, Input); //convert to batches
        Cast<ByteArray, List<DRANOVEXData>> serialize = bytes =>
        {
            var datas = VASDataBatcher.BatchPageEntries(bytes, definition)
                           .Where(b => !b.AllFF())
                           .SelectNotNull(definition.Serialize)
                           .ToList();

            return datas;
        };

        Func<BatchedBytePage, VASDataPage> map = (data) => new VASDataPage(data.PageNo, definition.DataType, definition.SerializedType, serialize(data.Value));

        // Lazy: nothing is deserialized until the result is enumerated. The generic overload
        // forces it with ToList.
        return batched.Select(map);
    }
    #endregion

    private readonly IVASDataSerializer definition;

}
