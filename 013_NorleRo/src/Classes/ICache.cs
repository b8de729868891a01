namespace NorleRo.Classes;

using Serilog;
using Serilog.Core;
using Serilog.Events;
using System.Collections;
using System.Collections.Generic;
using NorleRo.CRC;
using NorleRo.Defintions;
using NorleRo.Extensions;
using NorleRo.Services;
using NorleRo.Types;

public interface ICache<TKey, TValue>
{
    int Count { get; }

    bool CacheHit(TKey key);
    bool TryGet(TKey key, out TValue value);
    void Update(TKey key, TValue value);
    void Remove(TKey key);
    IEnumerable<TKey> StoredKeys();
}
