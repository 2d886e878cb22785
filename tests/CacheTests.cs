/*
 * Tests the ICache overloads against DictionaryCache, which records each call's type, region, key,
 * mode and span, so each test can assert how an overload maps onto the core members. A second
 * class checks the IServiceProvider and HttpContext shortcuts, including the case where no ICache
 * is registered.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace VelraTro.Caching.Tests;

public class CacheContractTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this dictionary starts empty every time.
    /// </summary>
    private readonly DictionaryCache _cache = new();

    /// <summary>
    /// A local time zone other than UTC, so that a UTC deadline differs from a local one.
    /// </summary>
    static CacheContractTests()
    {
        // Setting TZ and clearing the cached data makes TimeZoneInfo.Local a non-UTC zone, so a
        // local deadline misread as UTC would be off by the zone offset.
        Environment.SetEnvironmentVariable("TZ", "Asia/Tokyo");
        TimeZoneInfo.ClearCachedData();
    }

    [Fact]
    public async Task OverloadsReachTheCoreWithGeneralAndEmptyRegionWhereOmitted()
    {
        ICache cache = _cache;
        Assert.True(cache.Store("plain", 1));
        Assert.True(cache.Store("region", 2, "r"));
        Assert.True(cache.Store("type", 3, CacheType.Token));
        Assert.True(await cache.StoreAsync("async", 4));
        Assert.True(await cache.StoreAsync("asyncRegion", 5, "r"));
        // An omitted type maps to CacheType.General, and an omitted region maps to the empty
        // string.
        Assert.Equal(
            [(CacheType.General, "", "plain"), (CacheType.General, "r", "region"), (CacheType.Token, "", "type"), (CacheType.General, "", "async"), (CacheType.General, "r", "asyncRegion")],
            _cache.Entries.Keys.ToHashSet());

        Assert.True(cache.Exist("plain"));
        Assert.Equal(2, cache.Retrieve<int>("region", "r"));
        Assert.Equal(4, await cache.RetrieveAsync<int>("async"));
        cache.Expire("plain", TimeSpan.FromMinutes(1));
        await cache.ExpireAsync("async", ExpirationMode.Sliding, TimeSpan.FromMinutes(2));
        // Expire without a mode stores Absolute; the async form keeps the given Sliding mode.
        Assert.Equal((ExpirationMode.Absolute, TimeSpan.FromMinutes(1)), (_cache.Entries[(CacheType.General, "", "plain")].Mode, _cache.Entries[(CacheType.General, "", "plain")].Expiration));
        Assert.Equal(ExpirationMode.Sliding, _cache.Entries[(CacheType.General, "", "async")].Mode);

        Assert.True(await cache.RemoveAsync("plain"));
        // The second removal finds nothing and returns false.
        Assert.False(cache.Remove("plain"));
        cache.Flush("r");
        await cache.FlushAsync();
        // Flush("r") cleared the General entries in region r, and FlushAsync() cleared those in
        // the empty region; the Token entry survives because flushing matches the type too.
        Assert.Equal([(CacheType.Token, "", "type")], _cache.Entries.Keys);
    }

    [Fact]
    public async Task FetchOrCreateStoresANonDefaultResultAndNothingForADefaultOne()
    {
        var runs = 0;
        Assert.Equal("v", _cache.Retrieve("k", () => { runs++; return "v"; }));
        // The second call finds k and returns the stored v without running its factory, so runs
        // stays 1.
        Assert.Equal("v", _cache.Retrieve("k", () => { runs++; return "w"; }));
        Assert.Equal(1, runs);
        Assert.Null(_cache.Retrieve("null", () => (string)null));
        Assert.Equal(5, await _cache.RetrieveAsync("five", ct => Task.FromResult(5)));
        Assert.Equal(0, await _cache.RetrieveAsync("zero", () => 0, "r"));
        // The null and 0 results were returned but not stored, so only k and five appear.
        Assert.Equal([(CacheType.General, "", "k"), (CacheType.General, "", "five")], _cache.Entries.Keys.ToHashSet());
    }

    [Fact]
    public async Task DateTimeExpiryStoresAbsoluteForTheTimeLeft()
    {
        // Local and UTC deadlines ten minutes ahead must both become an Absolute span between 9
        // and 10 minutes.
        _cache.Store("k", 1, DateTime.Now.AddMinutes(10));
        await _cache.RetrieveAsync("a", () => 2, DateTime.Now.AddMinutes(10));
        _cache.Store("u", 3, DateTime.UtcNow.AddMinutes(10));
        await _cache.StoreAsync("ua", 4, DateTime.UtcNow.AddMinutes(10));
        foreach (var (_, mode, expiration) in _cache.Entries.Values)
        {
            Assert.Equal(ExpirationMode.Absolute, mode);
            Assert.InRange(expiration, TimeSpan.FromMinutes(9), TimeSpan.FromMinutes(10));
        }
        Assert.Equal(4, _cache.Entries.Count);
    }

    [Fact]
    public async Task ZeroExpirationModeMapsToTheExpirationModeOfTheSameValue()
    {
        _cache.Store("k", 1, ZeroExpirationMode.None);
        await _cache.StoreAsync("a", 1, "r", ZeroExpirationMode.None);
        _cache.Store("d", 1);
        Assert.Equal((ExpirationMode.None, TimeSpan.Zero), (_cache.Entries[(CacheType.General, "", "k")].Mode, _cache.Entries[(CacheType.General, "", "k")].Expiration));
        Assert.Equal((ExpirationMode.None, TimeSpan.Zero), (_cache.Entries[(CacheType.General, "r", "a")].Mode, _cache.Entries[(CacheType.General, "r", "a")].Expiration));
        // A store without any expiration argument records ExpirationMode.Default.
        Assert.Equal(ExpirationMode.Default, _cache.Entries[(CacheType.General, "", "d")].Mode);
    }

    [Fact]
    public async Task AsyncFormsGivenATokenRunOnThePoolAndACancelledTokenGivesACanceledTask()
    {
        using var cts = new CancellationTokenSource();
        Assert.True(await _cache.StoreAsync("k", 1, cts.Token));
        // The token overload ran the core Store on a thread-pool thread.
        Assert.True(_cache.StoredOnPool);

        cts.Cancel();
        // A token that is already cancelled gives a canceled task, not a faulted one.
        var store = _cache.StoreAsync("c", 1, cts.Token);
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => store);
        Assert.True(store.IsCanceled);
        var runs = 0;
        var fetch = _cache.RetrieveAsync("f", () => ++runs, cts.Token);
        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => fetch);
        Assert.True(fetch.IsCanceled);
        // The factory never ran, and neither c nor f was stored.
        Assert.Equal(0, runs);
        Assert.Equal([(CacheType.General, "", "k")], _cache.Entries.Keys);
    }

    [Fact]
    public async Task NoCacheMissesRunsFactoriesOnEveryCallAndStoresNothing()
    {
        // NoCache stores nothing, so each factory runs again on every call and runs goes 1, 2, 3.
        ICache cache = new NoCache();
        var runs = 0;
        Assert.False(cache.Store("k", 1));
        Assert.False(await cache.StoreAsync("k", 1, "r"));
        Assert.False(cache.Exist("k"));
        Assert.Equal(0, cache.Retrieve<int>("k"));
        Assert.Equal(1, cache.Retrieve("k", () => ++runs));
        Assert.Equal(2, await cache.RetrieveAsync("k", () => ++runs));
        Assert.Equal(3, await cache.RetrieveAsync("k", ct => Task.FromResult(++runs), CacheType.General));
    }
}

public class ShortcutTests
{
    private readonly DictionaryCache _cache = new();

    /// <summary>
    /// Each call builds a new provider but registers the same _cache instance, so assertions read
    /// what the shortcuts wrote.
    /// </summary>
    private IServiceProvider Provider() => new ServiceCollection().AddSingleton<ICache>(_cache).BuildServiceProvider();

    [Fact]
    public async Task ServiceProviderShortcutsUseTheRegisteredCache()
    {
        var provider = Provider();
        provider.CacheStore("k", 1, TimeSpan.FromMinutes(5));
        await provider.CacheStoreAsync("n", 2);
        // A TimeSpan gives Absolute with that span; omitting it gives None with a zero span.
        Assert.Equal(((object)1, ExpirationMode.Absolute, TimeSpan.FromMinutes(5)), _cache.Entries[(CacheType.General, "", "k")]);
        Assert.Equal(((object)2, ExpirationMode.None, TimeSpan.Zero), _cache.Entries[(CacheType.General, "", "n")]);
        Assert.Equal(1, provider.CacheRetrieve<int>("k"));
        Assert.Equal(2, await provider.CacheRetrieveAsync<int>("n"));
        provider.CacheRemove("k");
        await provider.CacheRemoveAsync("n");
        Assert.Empty(_cache.Entries);
    }

    [Fact]
    public async Task ShortcutsWithoutACacheGiveDefaultAndCompletedTasks()
    {
        // No ICache is registered here; the shortcuts must neither throw nor store, giving
        // defaults and already completed tasks.
        var provider = new ServiceCollection().BuildServiceProvider();
        provider.CacheStore("k", 1);
        provider.CacheRemove("k");
        Assert.Equal(0, provider.CacheRetrieve<int>("k"));
        Assert.Null(await provider.CacheRetrieveAsync<string>("k"));
        Assert.True(provider.CacheStoreAsync("k", 1, TimeSpan.FromMinutes(1)).IsCompletedSuccessfully);
        Assert.True(provider.CacheStoreAsync("k", 1).IsCompletedSuccessfully);
        Assert.True(provider.CacheRemoveAsync("k").IsCompletedSuccessfully);
    }

    [Fact]
    public async Task HttpContextShortcutsUseTheRequestServices()
    {
        // The HttpContext shortcuts resolve the cache from RequestServices.
        var context = new DefaultHttpContext { RequestServices = Provider() };
        context.CacheStore("k", "v");
        await context.CacheStoreAsync("a", "w", TimeSpan.FromMinutes(1));
        Assert.Equal("v", context.CacheRetrieve<string>("k"));
        Assert.Equal("w", await context.CacheRetrieveAsync<string>("a"));
        Assert.Equal(ExpirationMode.Absolute, _cache.Entries[(CacheType.General, "", "a")].Mode);
        context.CacheRemove("k");
        await context.CacheRemoveAsync("a");
        Assert.Empty(_cache.Entries);
    }
}
