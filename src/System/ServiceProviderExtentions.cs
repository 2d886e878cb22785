using System.Threading.Tasks;
using VelraTro.Caching;
using Microsoft.Extensions.Caching;
using Microsoft.Extensions.DependencyInjection;

namespace System;

/// <summary>
/// Shortcuts that reach the ICache from the container and always use the General cache type, with
/// no region.
/// </summary>
public static class ServiceProviderExtentions
{
    #region Retrieve

    /// <summary>
    /// 获取指定键的缓存项.
    /// </summary>
    /// <param name="serviceProvider"><see cref="IServiceProvider"/>.</param>
    /// <param name="key">键名.</param>
    /// <typeparam name="T">数据类型.</typeparam>
    /// <returns>结果.</returns>
    public static T CacheRetrieve<T>(this IServiceProvider serviceProvider, string key)
    {
        var cache = serviceProvider.GetService<ICache>();
        // With no ICache registered, this returns default(T) instead of throwing.
        return cache is not null ? cache.Retrieve<T>(key, CacheType.General) : default;
    }

    /// <summary>
    /// 异步获取指定键的缓存项.
    /// </summary>
    /// <param name="serviceProvider"><see cref="IServiceProvider"/>.</param>
    /// <param name="key">键名.</param>
    /// <typeparam name="T">数据类型.</typeparam>
    /// <returns>结果.</returns>
    public static Task<T> CacheRetrieveAsync<T>(this IServiceProvider serviceProvider, string key)
    {
        var cache = serviceProvider.GetService<ICache>();
        // With no ICache registered, this returns a completed task holding default(T).
        return cache is not null ? cache.RetrieveAsync<T>(key, CacheType.General) : Task.FromResult<T>(default);
    }

    #endregion

    #region Store

    /// <summary>
    /// 将指定的缓存项保存到指定的键中.
    /// </summary>
    /// <param name="serviceProvider"><see cref="IServiceProvider"/>.</param>
    /// <param name="key">键名.</param>
    /// <param name="value">对象.</param>
    /// <param name="expiry">过期时间.</param>
    /// <typeparam name="T">数据类型.</typeparam>
    public static void CacheStore<T>(this IServiceProvider serviceProvider, string key, T value, TimeSpan? expiry = null)
    {
        var cache = serviceProvider.GetService<ICache>();
        // A given expiry becomes an absolute expiry; for example, five minutes means the entry
        // expires five minutes after it is stored, whether or not it is read.
        if (expiry.HasValue)
        {
            cache?.Store(key, value, CacheType.General, ExpirationMode.Absolute, expiry.Value);
        }
        else
        {
            // Without an expiry the entry is stored with no expiration, and the zero span goes
            // with that mode.
            cache?.Store(key, value, CacheType.General, ExpirationMode.None, TimeSpan.Zero);
        }
    }

    /// <summary>
    /// 异步将指定的缓存项保存到指定的键中.
    /// </summary>
    /// <param name="serviceProvider"><see cref="IServiceProvider"/>.</param>
    /// <param name="key">键名.</param>
    /// <param name="value">对象.</param>
    /// <param name="expiry">过期时间.</param>
    /// <typeparam name="T">数据类型.</typeparam>
    public static Task CacheStoreAsync<T>(this IServiceProvider serviceProvider, string key, T value, TimeSpan? expiry = null)
    {
        var cache = serviceProvider.GetService<ICache>();
        if (expiry.HasValue)
        {
            // When no ICache is registered this returns a completed task and stores nothing.
            return cache?.StoreAsync(key, value, CacheType.General, ExpirationMode.Absolute, expiry.Value) ?? Task.CompletedTask;
        }
        else
        {
            return cache?.StoreAsync(key, value, CacheType.General, ExpirationMode.None, TimeSpan.Zero) ?? Task.CompletedTask;
        }
    }

    #endregion

    #region Remove

    /// <summary>
    /// 从缓存存储中移除指定键的缓存项.
    /// </summary>
    /// <param name="serviceProvider"><see cref="IServiceProvider"/>.</param>
    /// <param name="key">键名.</param>
    public static void CacheRemove(this IServiceProvider serviceProvider, string key)
    {
        var cache = serviceProvider.GetService<ICache>();
        // Does nothing when no ICache is registered.
        cache?.Remove(key, CacheType.General);
    }

    /// <summary>
    /// 异步从缓存存储中移除指定键的缓存项.
    /// </summary>
    /// <param name="serviceProvider"><see cref="IServiceProvider"/>.</param>
    /// <param name="key">键名.</param>
    /// <returns><see cref="System.Threading.Tasks.Task"/>.</returns>
    public static Task CacheRemoveAsync(this IServiceProvider serviceProvider, string key)
    {
        var cache = serviceProvider.GetService<ICache>();
        // Returns a completed task and removes nothing when no ICache is registered.
        return cache?.RemoveAsync(key, CacheType.General) ?? Task.CompletedTask;
    }

    #endregion
}
