/*
 * Caches device data in two levels: first by device, then by data type, with a page cache at the
 * bottom. CacheHit and TryGetRequest both walk device, then type, then page cache, and report a
 * miss as soon as any level is absent. Update creates any missing level on demand before handing
 * the data to the page cache. Invalidate drops every cached type and page for one device at once.
 */
using System;
using System.Collections.Generic;
using IxdaVel.Types;
using LanmeDex;
using LanmeDex.Data;
using NorleRo.Classes;
using NorleRo.Interfaces;
using NorleRo.Types;
using NorleRo.Types.Integer;

namespace DallaDex.Classes;

public class DeviceDataCache
{
    /// <summary>
    /// Outer key is the device and inner key is the data type. The inner caches map pages to device
    /// data.
    /// </summary>
    private readonly Cache<IDeviceIdentifier, ICache<VASDataType, IPage, DRANOVEXDeviceData>> localCache = new();
    public CacheHitPredicate<IDeviceIdentifier, VASDataType, IPage> CacheHit => (dev, type, page) =>
    {
        if (localCache.TryGet(dev, out var deviceCache))
        {
            if (deviceCache.TryGet(type, out var pagecache))
            {
                if (pagecache.CacheHit(page))
                    return true;
            }
        }
        return false;
    };
    /// <summary>
    /// Returns true only when the page cache reports a hit and also yields non-null data. In every
    /// other case data stays null.
    /// </summary>
    public bool TryGetRequest(IDeviceIdentifier device, Data.DataRequestToken request, out DRANOVEXDeviceData data)
    {
        data = null;
        if (localCache.TryGet(device, out var deviceCache))
        {
            if (deviceCache.TryGet(request.DataType, out var pagecache))
            {
                if (pagecache.CacheHit(request))
                    if (pagecache.TryGet(request, out var d))
                        data = d;
            }
        }
        return data != null;
    }

    public void Invalidate(IDeviceIdentifier device)
    {
        localCache.Remove(device);
    }

    /// <summary>
    /// Both cache levels are created lazily, so the first Update for a device or data type builds
    /// its whole path.
    /// </summary>
    public void Update(DRANOVEXDeviceData data)
    {
        var device = data.Owner;
        if (!localCache.TryGet(data.Owner, out var deviceCache))
        {
            deviceCache = new Cache<VASDataType, IPage, DRANOVEXDeviceData>();
            localCache.Update(data.Owner, deviceCache);
        }
        if (!deviceCache.TryGet(data.DataType, out var pagecache))
        {
            pagecache = new pageCache() { Owner = device };
            deviceCache.Update(data.DataType, pagecache);
        }
        // Page caches made by Update are always pageCache. Any other ICache found under a data
        // type causes an exception here.
        if (pagecache is pageCache pc)
        {
            pc.Update(data);
        }
        else throw new Exception("WTF"); //Should not happen.

    }
    /// <summary>
    /// Holds data pages keyed by page number for one device and data type.
    /// </summary>
    private class pageCache : ICache<IPage, DRANOVEXDeviceData>
    {
        public LanmeDex.DRANOVEXDevice Owner { get; init; }
        private TimedDictionary<int, DataPage> localCache { get; } = new();
        public int Count => localCache.Count;

        /// <summary>
        /// A hit needs every page number in the range built from PageNumber and AmountPages to be
        /// present. A single missing page counts as a miss.
        /// </summary>
        public bool CacheHit(IPage page)
        {
            foreach (var i in (page.PageNumber, page.AmountPages).AsRange())
            {
                if (!localCache.ContainsKey(i))
                    return false;
            }
            return true;
        }

        public bool TryGet(IPage page, out DRANOVEXDeviceData value)
        {
            value = null;
            // A request for zero or fewer pages is rejected at once.
            if (page.AmountPages <= 0)
                return false;
            List<DataPage> pages = [];
            foreach (var i in (page.PageNumber, page.AmountPages).AsRange())
            {
                if (localCache.TryGetValue(i, out var dpage))
                    pages.Add(dpage);
                else
                {
                    return false;
                }
            }
            value = null;
            return false;
        }
        public void Update(DRANOVEXDeviceData data)
        {
        }
        public void Update(IPage key, DRANOVEXDeviceData value)
        {
            Update(value);
        }
        public IEnumerable<IPage> StoredKeys()
        {
            return null;
        }
        public void Remove(IPage key)
        {
        }
    }
}
