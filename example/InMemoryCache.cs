/*
 * Keeps entries in a ConcurrentDictionary whose key joins the region name read from the
 * CacheRegionAttribute on the CacheType enum field with the region and the key, and whose value
 * holds an optional UTC deadline. Exist, Retrieve and Expire all go through Find, which drops an
 * entry once its deadline has passed, so expiry happens lazily on the next read. The expiration
 * mode is not kept; only the span sets the deadline.
 */
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Extensions.Caching;
using VelraTro.Caching;

namespace Example;

/// <summary>
/// A small in-memory cache: the six core members of BaseCache over a dictionary keyed by the
/// CacheType's region name, the region and the key. An entry past its expiry reads as missing.
/// </summary>
public class InMemoryCache : BaseCache
{
    private readonly ConcurrentDictionary<(string Type, string Region, string Key), (object Value, DateTime? Expires)> _entries = new();

    public override bool Exist(string key, CacheType type, string region) => Find(Id(key, type, region), out _);

    public override bool Remove(string key, CacheType type, string region) => _entries.TryRemove(Id(key, type, region), out _);

    /// <summary>
    /// Only a live entry gets a new deadline; a missing or expired key stays absent instead of
    /// being created.
    /// </summary>
    public override void Expire(string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration)
    {
        var id = Id(key, type, region);
        if (Find(id, out var value))
            _entries[id] = (value, Expiry(expiration));
    }

    public override T Retrieve<T>(string key, CacheType type, string region)
        => Find(Id(key, type, region), out var value) ? (T)value : default;

    public override bool Store<TValue>(string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration)
    {
        _entries[Id(key, type, region)] = (value, Expiry(expiration));
        return true;
    }

    public override void Flush(CacheType type, string region)
    {
        // Id is called with a null key here only to get the region name of the type.
        var (name, _, _) = Id(null, type, region);
        foreach (var id in _entries.Keys.Where(k => k.Type == name && k.Region == region))
            _entries.TryRemove(id, out _);
    }

    private static (string, string, string) Id(string key, CacheType type, string region)
        => (typeof(CacheType).GetField(type.ToString()).GetCustomAttribute<CacheRegionAttribute>().Region, region, key);

    /// <summary>
    /// A zero or negative span gives no deadline: 60 s at 12:00:00 UTC gives 12:01:00, while
    /// TimeSpan.Zero gives null.
    /// </summary>
    private static DateTime? Expiry(TimeSpan expiration) => expiration > TimeSpan.Zero ? DateTime.UtcNow + expiration : null;

    private bool Find((string, string, string) id, out object value)
    {
        value = null;
        if (!_entries.TryGetValue(id, out var entry))
            return false;
        // A null Expires makes this comparison false, so an entry without a deadline never
        // expires.
        if (entry.Expires < DateTime.UtcNow)
        {
            _entries.TryRemove(id, out _);
            return false;
        }
        value = entry.Value;
        return true;
    }
}
