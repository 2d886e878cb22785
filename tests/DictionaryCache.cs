/*
 * Implements the six core BaseCache members over a plain Dictionary with no expiry logic. For
 * tests it records the mode and span each entry was given, and whether the last store ran on a
 * thread-pool thread.
 */
using Microsoft.Extensions.Caching;
using VelraTro.Caching;

namespace VelraTro.Caching.Tests;

/// <summary>
/// A BaseCache subclass over a dictionary that keeps each entry's expiration mode and span.
/// </summary>
public class DictionaryCache : BaseCache
{
    /// <summary>
    /// Public so tests can assert exact keys; the tuple order is type, region, key.
    /// </summary>
    public readonly Dictionary<(CacheType Type, string Region, string Key), (object Value, ExpirationMode Mode, TimeSpan Expiration)> Entries = new();

    public bool StoredOnPool;

    public override bool Exist(string key, CacheType type, string region) => Entries.ContainsKey((type, region, key));

    public override bool Remove(string key, CacheType type, string region) => Entries.Remove((type, region, key));

    public override void Expire(string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration)
    {
        // Expire changes only an existing entry and never adds one.
        if (Entries.TryGetValue((type, region, key), out var entry))
            Entries[(type, region, key)] = (entry.Value, mode, expiration);
    }

    public override T Retrieve<T>(string key, CacheType type, string region)
        => Entries.TryGetValue((type, region, key), out var entry) ? (T)entry.Value : default;

    public override bool Store<TValue>(string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration)
    {
        StoredOnPool = Thread.CurrentThread.IsThreadPoolThread;
        Entries[(type, region, key)] = (value, mode, expiration);
        return true;
    }

    public override void Flush(CacheType type, string region)
    {
        // ToList copies the matching keys first, since removing from a Dictionary while
        // enumerating its Keys would throw.
        foreach (var key in Entries.Keys.Where(k => k.Type == type && k.Region == region).ToList())
            Entries.Remove(key);
    }
}
