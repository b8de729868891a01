/*
 * Pages of device log entries and a helper over them. A VASDeviceData is a composite of
 * VASDataPage items for one owner device and data type, and TakeLastEntries walks its pages from
 * the last one backward to gather the newest entries, returning them in their stored order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorleRo.Helpers;
using NorleRo.Classes;
using NorleRo.Testing;
using NorleRo.Extensions;
using LanmeDex.Serialization;
using NorleRo.Reflexions;
using IxdaVel.Types;
using NorleRo.Interfaces;
using NorleRo.Linq;
using LanmeDex.Models.Devices;

namespace LanmeDex.Data;

public class VASDataPage : IHasTimestamp
{
    public int PageNo { get; }
    public VASDataType Type { get; }
    public Type SerializedType { get; }
    public List<DRANOVEXData> Data { get; }

    /// <summary>
    /// Local time at the moment this object is constructed.
    /// </summary>
    public DateTime TimeStamp { get; } = DateTime.Now;

    public VASDataPage(int pageNo, VASDataType type, Type serializedType, List<DRANOVEXData> data)
    {
        PageNo = pageNo;
        Type = type;
        SerializedType = serializedType;
        Data = data;
    }
}

public static class VASDeviceDataExtensions
{
    public static int EntriesPerPage(this DRANOVEXDataSerializer self)
        => self.PageAlignment.PageSize / self.PageAlignment.DataSize;

    public static IEnumerable<DRANOVEXData> TakeLastEntries(this VASDeviceData self, int amountEntries)
    {
        var descendPageList = self.ToList();
        descendPageList.Reverse();

        var entries = new List<IEnumerable<DRANOVEXData>>();

        // Example: pages of 10, 10 and 10 entries with amountEntries 15: the last page is taken
        // whole, leaving 5; the middle page holds more, so only its last 5 are taken and the loop
        // stops. If all pages together hold fewer entries than asked, every entry is returned.
        foreach(var page in descendPageList)
        {
            var pageEntryC = page.Data.Count();

            if(pageEntryC == amountEntries)
            {
                entries.Add(page.Data);
                break;
            }
            else if(pageEntryC > amountEntries)
            {
                var takenEntries = page.Data.Skip(pageEntryC - amountEntries);
                entries.Add(takenEntries);
                break;
            }
            else //numEntries < amountEntries
            {
                entries.Add(page.Data);
                amountEntries -= pageEntryC;
            }
        }

        // Restores oldest-first order before flattening.
        entries.Reverse();
        return entries.Flatten();
    }
}

public class VASDeviceData : CompositeObject<VASDataPage>, IHasTimestamp
{
    public DRANOVEXDevice Owner { get; }
    public VASDataType DataType { get; }
    public DRANOVEXDataSerializer Info { get; }

    public int TotalPages {get;set;} = 0;

    public DateTime TimeStamp { get; } = DateTime.Now;

    public VASDeviceData(DRANOVEXDevice owner, VASDataType Type, DRANOVEXDataSerializer info) : base()
    {
        Owner = owner;
        DataType = Type;
        Info = info;
    }
}
