namespace NorleRo.Classes;

using Serilog;
using Serilog.Core;
using Serilog.Events;
using System.Collections;
using System.Collections.Generic;
using NorleRo.CRC;
using NorleRo.Extensions;
using NorleRo.Types;

public interface ICache<TKey, TValue>
{
    int Count { get; }

    /// <summary>
    /// CacheHit only tests the key. TryGet also hands back the value.
    /// </summary>
    bool CacheHit(TKey key);
    bool TryGet(TKey key, out TValue value);
    void Update(TKey key, TValue value);
    void Remove(TKey key);
    IEnumerable<TKey> StoredKeys();
}

/// <summary>
/// Two-level cache: the first key selects an inner cache, the second key a value in it.
/// </summary>
public interface ICache<TKey, TKey2, TValue> : ICache<TKey, ICache<TKey2, TValue>>
{
    /// <summary>
    /// Writes value under key2 in the inner cache chosen by key.
    /// </summary>
    void Update(TKey key, TKey2 key2, TValue value);
}
