using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using VelraTro.Caching;

namespace Microsoft.Extensions.Caching
{
    /// <summary>
    /// Provides a base implementation for both synchronous and asynchronous caching operations.
    /// </summary>
    /// <remarks>
    /// The <see cref="BaseCache"/> class defines a consistent caching pattern that supports
    /// multiple cache types, regions, and expiration strategies. Derived classes must implement
    /// the core synchronous abstract methods:
    /// <list type="bullet">
    /// <item><description><see cref="Exist(string,CacheType,string)"/></description></item>
    /// <item><description><see cref="Remove(string,CacheType,string)"/></description></item>
    /// <item><description><see cref="Expire(string,CacheType,string,ExpirationMode,TimeSpan)"/></description></item>
    /// <item><description><see cref="Retrieve{T}(string,CacheType,string)"/></description></item>
    /// <item><description><see cref="Store{TValue}(string,TValue,CacheType,string,ExpirationMode,TimeSpan)"/></description></item>
    /// <item><description><see cref="Flush(CacheType,string)"/></description></item>
    /// </list>
    /// 
    /// Asynchronous methods are provided as wrappers around the synchronous core, offering
    /// consistent behavior across synchronous and asynchronous code paths.
    /// 
    /// The caching model includes:
    /// <list type="bullet">
    /// <item><description>Multiple cache types (<see cref="CacheType"/>)</description></item>
    /// <item><description>Named regions (<see cref="System.String"/>)</description></item>
    /// <item><description>Flexible expiration policies (<see cref="ExpirationMode"/>)</description></item>
    /// </list>
    /// </remarks>
    public abstract class BaseCache : ICache
    {
        /// <summary>
        /// Determines whether a cache item exists for the specified key, type, and region.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache type (e.g., Local or Distributed).</param>
        /// <param name="region">The cache region.</param>
        /// <returns>
        /// <c>true</c> if the key exists in the specified type and region; otherwise, <c>false</c>.
        /// </returns>
        public abstract bool Exist(string key, CacheType type, string region);

        /// <summary>
        /// Removes a cache item for the specified key, type, and region.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache type (Local or Distributed).</param>
        /// <param name="region">The cache region.</param>
        /// <returns>
        /// <c>true</c> if the item was successfully removed; otherwise, <c>false</c>.
        /// </returns>

        public abstract bool Remove(string key, CacheType type, string region);

        /// <summary>
        /// Sets or updates the expiration policy for an existing cache item.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache type (Local or Distributed).</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">
        /// The expiration mode, indicating whether expiration is absolute or based on access time.
        /// </param>
        /// <param name="expiration">The time interval after which the item should expire.</param>
        /// <remarks>
        /// This method allows adjusting the lifetime of an existing cached entry without reloading its value.
        /// </remarks>
        public abstract void Expire(string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration);

        /// <summary>
        /// Retrieves the cached value for the specified key, type, and region.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache type (Local or Distributed).</param>
        /// <param name="region">The cache region.</param>
        /// <returns>
        /// The cached value if found; otherwise, the default value of <typeparamref name="T"/>.
        /// </returns>
        public abstract T Retrieve<T>(string key, CacheType type, string region);

        /// <summary>
        /// Stores a value in the cache using the specified key, cache type, region, and expiration mode.
        /// </summary>
        /// <typeparam name="TValue">The type of the value to be cached.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value to cache.</param>
        /// <param name="type">The cache type (Local or Distributed).</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode determining cache lifetime strategy.</param>
        /// <param name="expiration">The expiration duration (used if the mode requires explicit time).</param>
        /// <returns>
        /// <c>true</c> if the value was successfully cached; otherwise, <c>false</c>.
        /// </returns>
        public abstract bool Store<TValue>(string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration);

        /// <summary>
        /// Flushes (removes all items from) the specified cache type and region.
        /// </summary>
        /// <param name="type">The cache type.</param>
        /// <param name="region">The cache region.</param>
        public abstract void Flush(CacheType type, string region);

        /// <summary>
        /// Determines whether a cache item exists for the specified key using the general cache type and default region.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <returns><c>true</c> if the key exists; otherwise, <c>false</c>.</returns>
        public virtual bool Exist(string key) => Exist(key, CacheType.General, string.Empty);

        /// <summary>
        /// Removes a cache item for the specified key using the general cache type and default region.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <returns><c>true</c> if the item was successfully removed; otherwise, <c>false</c>.</returns>
        public virtual bool Remove(string key) => Remove(key, CacheType.General, string.Empty);

        /// <summary>
        /// Sets an expiration duration for a cache item using the general cache type and default region.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="expiration">The expiration time interval.</param>
        public virtual void Expire(string key, TimeSpan expiration) => Expire(key, CacheType.General, string.Empty, ExpirationMode.Absolute, expiration);

        /// <summary>
        /// Sets an expiration mode and duration for a cache item using the general cache type and default region.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The expiration time interval.</param>
        public virtual void Expire(string key, ExpirationMode mode, TimeSpan expiration) => Expire(key, CacheType.General, string.Empty, mode, expiration);

        /// <summary>
        /// Retrieves a cached item by key using the general cache type and default region.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <returns>The cached value, or <c>default</c> if not found.</returns>
        public virtual T Retrieve<T>(string key) => Retrieve<T>(key, CacheType.General, string.Empty);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes a factory function to create and store a new value.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The factory delegate used to produce the value if not cached.</param>
        /// <returns>The retrieved or newly created value.</returns>
        public virtual T Retrieve<T>(string key, Func<T> func) => Retrieve(key, func, CacheType.General, string.Empty);

        /// <summary>
        /// Retrieves a cached item or creates it using a factory function, applying a zero-expiration handling mode.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, ZeroExpirationMode mode) => Retrieve(key, func, CacheType.General, string.Empty, mode);

        /// <summary>
        /// Retrieves a cached item or creates it using a factory function, applying an explicit expiration DateTime.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, DateTime expiration) => Retrieve(key, func, CacheType.General, string.Empty, expiration);

        /// <summary>
        /// Retrieves a cached item or creates it using a factory function, applying expiration mode and duration.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, ExpirationMode mode, TimeSpan expiration) => Retrieve(key, func, CacheType.General, string.Empty, mode, expiration);

        /// <summary>
        /// Stores a value in the cache using the general cache type and default region.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value) => Store(key, value, CacheType.General, string.Empty);

        /// <summary>
        /// Stores a value in the cache using a zero-expiration mode.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, ZeroExpirationMode mode) => Store(key, value, CacheType.General, string.Empty, mode);

        /// <summary>
        /// Stores a value in the cache using an explicit expiration DateTime.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, DateTime expiration) => Store(key, value, CacheType.General, string.Empty, expiration);

        /// <summary>
        /// Stores a value in the cache using a specific expiration mode and duration.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, ExpirationMode mode, TimeSpan expiration) => Store(key, value, CacheType.General, string.Empty, mode, expiration);

        /// <summary>
        /// Flushes all items from the general cache type for globally defined region.
        /// </summary>
        public virtual void Flush() => Flush(CacheType.General, string.Empty);

        /// <summary>
        /// Determines whether a cache item exists for the specified key and region using the general cache type.
        /// </summary>
        public virtual bool Exist(string key, string region) => Exist(key, CacheType.General, region);

        /// <summary>
        /// Removes a cache item for the specified key and region using the general cache type.
        /// </summary>
        public virtual bool Remove(string key, string region) => Remove(key, CacheType.General, region);

        /// <summary>
        /// Sets an expiration duration for an item in a specific region using the general cache type.
        /// </summary>
        public virtual void Expire(string key, string region, TimeSpan expiration) => Expire(key, CacheType.General, region, ExpirationMode.Absolute, expiration);

        /// <summary>
        /// Sets an expiration mode and duration for an item in a specific region using the general cache type.
        /// </summary>
        public virtual void Expire(string key, string region, ExpirationMode mode, TimeSpan expiration) => Expire(key, CacheType.General, region, mode, expiration);

        /// <summary>
        /// Retrieves a cached item from a specific region using the general cache type.
        /// </summary>
        public virtual T Retrieve<T>(string key, string region) => Retrieve<T>(key, CacheType.General, region);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using a factory method.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, string region) => Retrieve(key, func, CacheType.General, region, ZeroExpirationMode.Default);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using a factory method and zero-expiration handling.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, string region, ZeroExpirationMode mode) => Retrieve(key, func, CacheType.General, region, mode);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using a DateTime expiration.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, string region, DateTime expiration) => Retrieve(key, func, CacheType.General, region, expiration);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using expiration mode and duration.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, string region, ExpirationMode mode, TimeSpan expiration) => Retrieve(key, func, CacheType.General, region, mode, expiration);

        /// <summary>
        /// Stores a value in the cache for a specific region using the general cache type.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, string region) => Store(key, value, CacheType.General, region, ZeroExpirationMode.Default);

        /// <summary>
        /// Stores a value in the cache for a specific region using zero-expiration mode.
        /// </summary>
        public bool Store<TValue>(string key, TValue value, string region, ZeroExpirationMode mode) => Store(key, value, CacheType.General, region, mode);

        /// <summary>
        /// Stores a value in the cache for a specific region using a DateTime expiration.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, string region, DateTime expiration) => Store(key, value, CacheType.General, region, expiration);

        /// <summary>
        /// Stores a value in the cache for a specific region using expiration mode and duration.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, string region, ExpirationMode mode, TimeSpan expiration) => Store(key, value, CacheType.General, region, mode, expiration);

        /// <summary>
        /// Flushes all items from a specific region using the general cache type.
        /// </summary>
        public virtual void Flush(string region) => Flush(CacheType.General, region);

        /// <summary>
        /// Determines whether a cache item exists for the specified key and cache type using default region.
        /// </summary>
        public virtual bool Exist(string key, CacheType type) => Exist(key, type, string.Empty);

        /// <summary>
        /// Removes a cache item for the specified key and cache type using default region.
        /// </summary>
        public virtual bool Remove(string key, CacheType type) => Remove(key, type, string.Empty);

        /// <summary>
        /// Sets an expiration for an item using a specific cache type and default region.
        /// </summary>
        public virtual void Expire(string key, CacheType type, TimeSpan expiration) => Expire(key, type, string.Empty, ExpirationMode.Absolute, expiration);

        /// <summary>
        /// Sets an expiration mode and duration for an item using a specific cache type and default region.
        /// </summary>
        public virtual void Expire(string key, CacheType type, ExpirationMode mode, TimeSpan expiration) => Expire(key, type, string.Empty, mode, expiration);

        /// <summary>
        /// Retrieves a cached item using a specific cache type and default region.
        /// </summary>
        public virtual T Retrieve<T>(string key, CacheType type) => Retrieve<T>(key, type, string.Empty);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type and default region via a factory.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, CacheType type) => Retrieve(key, func, type, string.Empty, ZeroExpirationMode.Default);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type and default region via a factory and zero-expiration handling.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, CacheType type, ZeroExpirationMode mode) => Retrieve(key, func, type, string.Empty, mode);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type and default region with a DateTime expiration.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, CacheType type, DateTime expiration) => Retrieve(key, func, type, string.Empty, expiration);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type and default region with expiration mode and duration.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, CacheType type, ExpirationMode mode, TimeSpan expiration) => Retrieve(key, func, type, string.Empty, mode, expiration);

        /// <summary>
        /// Stores a value in the cache using a specific cache type and default region.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, CacheType type) => Store(key, value, type, string.Empty);

        /// <summary>
        /// Stores a value in the cache using a specific cache type and default region with a zero expiration mode.
        /// </summary>
        public bool Store<TValue>(string key, TValue value, CacheType type, ZeroExpirationMode mode) => Store(key, value, type, string.Empty, mode);

        /// <summary>
        /// Stores a value in the cache using a specific cache type and default region with DateTime expiration.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, CacheType type, DateTime expiration) => Store(key, value, type, string.Empty, expiration);

        /// <summary>
        /// Stores a value in the cache using a specific cache type and default region with expiration mode and duration.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, CacheType type, ExpirationMode mode, TimeSpan expiration) => Store(key, value, type, string.Empty, mode, expiration);

        /// <summary>
        /// Flushes all items for a specific cache type in the default region.
        /// </summary>
        public virtual void Flush(CacheType type) => Flush(type, string.Empty);

        /// <summary>
        /// Sets an expiration duration for an item using a specific cache type and region.
        /// </summary>
        public virtual void Expire(string key, CacheType type, string region, TimeSpan expiration) => Expire(key, type, region, ExpirationMode.Absolute, expiration);

        /// <summary>
        /// Retrieves or creates a cached item for a specific cache type and region using a factory function.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, CacheType type, string region) => Retrieve(key, func, type, region, ZeroExpirationMode.Default);

        /// <summary>
        /// Retrieves or creates a cached item for a specific cache type and region using a factory function and zero-expiration handling mode.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, CacheType type, string region, ZeroExpirationMode mode)
        {
            // Look up first. The factory runs only when this lookup gives back the default of T.
            // Retrieve returns default both for a missing entry and for a stored default, so the
            // two cases are treated the same.
            var value = Retrieve<T>(key, type, region);
            // A hit is any value other than default(T). For reference types that means non-null.
            // For value types it means non-zero: a cached 0, false or default struct counts as a
            // miss, so the factory runs again on every call for that key. A null func turns this
            // into a plain lookup that returns default on a miss.
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // The lookup, the factory call and the store that follows are separate steps with
                // no lock between them. Two callers that miss the same key at the same time can
                // both run the factory and both store, and the later Store replaces the earlier
                // value.
                value = func();
                // A factory result equal to default(T) is returned to the caller but never stored.
                // Storing it would gain nothing, because the next lookup would still count it as a
                // miss and run the factory again.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The result of Store is discarded. The caller gets the factory value even if
                    // the store fails, and the next call will then miss and run the factory again.
                    // This overload passes the ZeroExpirationMode through unchanged. Further down,
                    // that mode is cast by its numeric value to ExpirationMode and stored with
                    // TimeSpan.Zero, so each ZeroExpirationMode member must keep the same numeric
                    // value as the ExpirationMode member it stands for.
                    _ = Store(key, value, type, region, mode);
                }
            }

            // This is either the cached value, the fresh factory value, or default(T) when both
            // the lookup and the factory came back with default or func was null.
            return value;
        }

        /// <summary>
        /// Retrieves or creates a cached item for a specific cache type and region using a factory function and explicit expiration DateTime.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, CacheType type, string region, DateTime expiration)
        {
            // Same lookup-then-create pattern as the ZeroExpirationMode overload. Only a
            // default(T) result from this lookup sends control to the factory.
            var value = Retrieve<T>(key, type, region);
            // As above, a stored default for a value type counts as absent. A null func skips
            // creation, so a miss returns default(T).
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // The factory runs synchronously on the caller's thread. Any exception it throws
                // reaches the caller, and nothing is stored.
                value = func();
                // Only a non-default result is written, so a factory that yields null or zero
                // leaves the key empty and runs again on the next call.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The DateTime is turned into a duration relative to the current time by the
                    // DateTime Store overload. For example, an expiration of 10:30 requested at
                    // 10:00 becomes an absolute lifetime of 30 minutes. A time already in the past
                    // gives a negative TimeSpan, and what happens then depends on the subclass's
                    // Store. The bool that Store returns is not checked.
                    Store(key, value, type, region, expiration);
                }
            }

            // This is the factory value when the lookup missed, even if the store did not succeed.
            return value;
        }

        /// <summary>
        /// Retrieves or creates a cached item for a specific cache type and region using a factory function and expiration mode.
        /// </summary>
        public virtual T Retrieve<T>(string key, Func<T> func, CacheType type, string region, ExpirationMode mode,
            TimeSpan expiration)
        {
            // Lookup first. The mode and expiration are used only if the factory has to run and
            // produces a value worth storing.
            var value = Retrieve<T>(key, type, region);
            // A null func or a non-default cached value ends the method here with the lookup
            // result.
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // There is no lock between the lookup and this call, so concurrent misses on the
                // same key may each run the factory.
                value = func();
                // A default(T) result from the factory is not cached, which keeps the "default
                // means missing" rule consistent for later lookups.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The mode and duration go straight to the abstract Store with no conversion.
                    // How a zero or negative TimeSpan is handled is up to the subclass.
                    Store(key, value, type, region, mode, expiration);
                }
            }

            // This is the cached value, the fresh factory value, or default(T).
            return value;
        }

        /// <summary>
        /// Stores a value in the cache for a specific cache type and region using default expiration settings.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, CacheType type, string region) => Store(key, value, type, region, ZeroExpirationMode.Default);

        /// <summary>
        /// Stores a value in the cache using a specific cache type, region, and zero-expiration handling.
        /// </summary>
        public bool Store<TValue>(string key, TValue value, CacheType type, string region, ZeroExpirationMode mode)
            => Store(key, value, type, region, (ExpirationMode)mode, TimeSpan.Zero);

        /// <summary>
        /// Stores a value using a specific expiration DateTime for a cache type and region.
        /// </summary>
        public virtual bool Store<TValue>(string key, TValue value, CacheType type, string region, DateTime expiration) => Store(key, value, type, region, ExpirationMode.Absolute, expiration.ToUniversalTime() - DateTime.UtcNow);

        /// <summary>
        /// Determines whether a cache item exists for the specified key using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<bool> ExistAsync(string key, CancellationToken cancellationToken = default)
            => ExistAsync(key, CacheType.General, string.Empty, cancellationToken);

        /// <summary>
        /// Removes a cache item for the specified key using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<bool> RemoveAsync(string key, CancellationToken cancellationToken = default)
            => RemoveAsync(key, CacheType.General, string.Empty, cancellationToken);

        /// <summary>
        /// Sets an expiration duration for a cache item using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task ExpireAsync(string key, TimeSpan expiration, CancellationToken cancellationToken = default)
            => ExpireAsync(key, CacheType.General, string.Empty, ExpirationMode.Absolute, expiration, cancellationToken);

        /// <summary>
        /// Sets an expiration mode and duration for a cache item using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task ExpireAsync(string key, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => ExpireAsync(key, CacheType.General, string.Empty, mode, expiration, cancellationToken);

        /// <summary>
        /// Retrieves a cached item by key using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, CacheType.General, string.Empty, cancellationToken);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes a synchronous factory function to create and store a new value, using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, string.Empty, cancellationToken);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes a synchronous factory function to create and store a new value, applying zero-expiration handling, using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, string.Empty, mode, cancellationToken);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes an asynchronous factory function to create and store a new value, using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, string.Empty, cancellationToken);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes an asynchronous factory function to create and store a new value, applying zero-expiration handling, using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, string.Empty, mode, cancellationToken);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes a synchronous factory function with an explicit expiration DateTime to create and store a new value, using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, DateTime expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, string.Empty, expiration, cancellationToken);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes an asynchronous factory function with an explicit expiration DateTime to create and store a new value, using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, DateTime expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, string.Empty, expiration, cancellationToken);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes a synchronous factory function to create and store a new value, applying expiration mode and duration, using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, string.Empty, mode, expiration, cancellationToken);

        /// <summary>
        /// Retrieves a cached item or, if missing, executes an asynchronous factory function to create and store a new value, applying expiration mode and duration, using the general cache type and optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, string.Empty, mode, expiration, cancellationToken);

        /// <summary>
        /// Stores a value in the cache for a specific cache type and region using the default expiration settings and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, CacheType.General, string.Empty, cancellationToken);

        /// <summary>
        /// Stores a value in the cache using a specific cache type, region, and zero-expiration handling, with an optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, CacheType.General, string.Empty, mode, cancellationToken);

        /// <summary>
        /// Stores a value using a specific expiration DateTime for a cache type, region, and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, DateTime expiration, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, CacheType.General, string.Empty, expiration, cancellationToken);

        /// <summary>
        /// Stores a value using a specific expiration mode and duration for a cache type, region, and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, CacheType.General, string.Empty, mode, expiration, cancellationToken);

        /// <summary>
        /// Flushes all items from the general cache type for globally defined region, using an optional cancellation token.
        /// </summary>
        public virtual Task FlushAsync(CancellationToken cancellationToken = default)
            => FlushAsync(CacheType.General, string.Empty, cancellationToken);

        /// <summary>
        /// Determines whether a cache item exists for the specified key and region using the general cache type, with an optional cancellation token.
        /// </summary>
        public virtual Task<bool> ExistAsync(string key, string region, CancellationToken cancellationToken = default)
            => ExistAsync(key, CacheType.General, region, cancellationToken);

        /// <summary>
        /// Removes a cache item for the specified key and region using the general cache type, with an optional cancellation token.
        /// </summary>
        public virtual Task<bool> RemoveAsync(string key, string region, CancellationToken cancellationToken = default)
            => RemoveAsync(key, CacheType.General, region, cancellationToken);

        /// <summary>
        /// Sets an expiration duration for an item in a specific region using the general cache type, with an optional cancellation token.
        /// </summary>
        public virtual Task ExpireAsync(string key, string region, TimeSpan expiration, CancellationToken cancellationToken = default)
            => ExpireAsync(key, CacheType.General, region, ExpirationMode.Absolute, expiration, cancellationToken);

        /// <summary>
        /// Sets an expiration mode and duration for an item in a specific region using the general cache type, with an optional cancellation token.
        /// </summary>
        public virtual Task ExpireAsync(string key, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => ExpireAsync(key, CacheType.General, region, mode, expiration, cancellationToken);

        /// <summary>
        /// Retrieves a cached item from a specific region using the general cache type, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, string region, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, CacheType.General, region, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using a synchronous factory method, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, string region, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, region, ZeroExpirationMode.Default, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using a synchronous factory method and zero-expiration handling, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, region, mode, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using an asynchronous factory method, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, string region, CancellationToken cancellationToken = default)
            => RetrieveAsync(key, func, region, ZeroExpirationMode.Default, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using an asynchronous factory method and zero-expiration handling, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, region, mode, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using a synchronous factory method and a DateTime expiration, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, string region, DateTime expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, region, expiration, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using an asynchronous factory method and a DateTime expiration, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, string region, DateTime expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, region, expiration, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using a synchronous factory method and expiration mode and duration, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, region, mode, expiration, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item in a specific region using an asynchronous factory method and expiration mode and duration, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, CacheType.General, region, mode, expiration, cancellationToken);

        /// <summary>
        /// Stores a value in the cache for a specific region using the general cache type, default expiration, and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, string region, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, CacheType.General, region, ZeroExpirationMode.Default, cancellationToken);

        /// <summary>
        /// Stores a value in the cache for a specific region using the general cache type, zero-expiration mode, and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, CacheType.General, region, mode, cancellationToken);

        /// <summary>
        /// Stores a value in the cache for a specific region using the general cache type, a DateTime expiration, and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, string region, DateTime expiration, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, CacheType.General, region, expiration, cancellationToken);

        /// <summary>
        /// Stores a value in the cache for a specific region using the general cache type, expiration mode, duration, and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, CacheType.General, region, mode, expiration, cancellationToken);

        /// <summary>
        /// Flushes all items from a specific region using the general cache type, with an optional cancellation token.
        /// </summary>
        public virtual Task FlushAsync(string region, CancellationToken cancellationToken = default)
            => FlushAsync(CacheType.General, region, cancellationToken);

        /// <summary>
        /// Determines whether a cache item exists for a specific key and cache type in the default region, with an optional cancellation token.
        /// </summary>
        public virtual Task<bool> ExistAsync(string key, CacheType type, CancellationToken cancellationToken = default)
            => ExistAsync(key, type, string.Empty, cancellationToken);

        /// <summary>
        /// Removes a cache item for a specific key and cache type in the default region, with an optional cancellation token.
        /// </summary>
        public virtual Task<bool> RemoveAsync(string key, CacheType type, CancellationToken cancellationToken = default)
            => RemoveAsync(key, type, string.Empty, cancellationToken);

        /// <summary>
        /// Sets an expiration duration for an item using a specific cache type in the default region, with an optional cancellation token.
        /// </summary>
        public virtual Task ExpireAsync(string key, CacheType type, TimeSpan expiration, CancellationToken cancellationToken = default)
            => ExpireAsync(key, type, string.Empty, ExpirationMode.Absolute, expiration, cancellationToken);

        /// <summary>
        /// Sets an expiration mode and duration for an item using a specific cache type in the default region, with an optional cancellation token.
        /// </summary>
        public virtual Task ExpireAsync(string key, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => ExpireAsync(key, type, string.Empty, mode, expiration, cancellationToken);

        /// <summary>
        /// Retrieves a cached item using a specific cache type in the default region, with an optional cancellation token.
        /// </summary>
        public virtual Task<TValue> RetrieveAsync<TValue>(string key, CacheType type, CancellationToken cancellationToken = default)
            => RetrieveAsync<TValue>(key, type, string.Empty, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type in the default region via a synchronous factory method, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, type, string.Empty, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type in the default region via a synchronous factory method and zero-expiration handling, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, type, string.Empty, mode, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type in the default region via an asynchronous factory method, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, type, string.Empty, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type in the default region via an asynchronous factory method and zero-expiration handling, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, type, string.Empty, mode, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type in the default region via a synchronous factory with a DateTime expiration, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, DateTime expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, type, string.Empty, expiration, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type in the default region via an asynchronous factory with a DateTime expiration, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, DateTime expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, type, string.Empty, expiration, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type in the default region via a synchronous factory and explicit expiration mode and duration, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, type, string.Empty, mode, expiration, cancellationToken);

        /// <summary>
        /// Retrieves or creates a cached item using a specific cache type in the default region via an asynchronous factory and explicit expiration mode and duration, with an optional cancellation token.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => RetrieveAsync<T>(key, func, type, string.Empty, mode, expiration, cancellationToken);

        /// <summary>
        /// Stores a value for a specific cache type in the default region with default expiration and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, type, string.Empty, cancellationToken);

        /// <summary>
        /// Stores a value for a specific cache type in the default region with zero-expiration handling and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, type, string.Empty, mode, cancellationToken);

        /// <summary>
        /// Stores a value for a specific cache type in the default region with a DateTime expiration and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, DateTime expiration, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, type, string.Empty, expiration, cancellationToken);

        /// <summary>
        /// Stores a value for a specific cache type in the default region with expiration mode and duration and optional cancellation token.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
            => StoreAsync<TValue>(key, value, type, string.Empty, mode, expiration, cancellationToken);

        /// <summary>
        /// Flushes all items from a specific cache type in the default region with an optional cancellation token.
        /// </summary>
        public virtual Task FlushAsync(CacheType type, CancellationToken cancellationToken = default)
            => FlushAsync(type, string.Empty, cancellationToken);


        /// <summary>
        /// Determines asynchronously whether a cache item exists for the specified key, cache type, and region.
        /// Supports optional cancellation via <see cref="CancellationToken"/>.
        /// </summary>
        public virtual Task<bool> ExistAsync(string key, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // Optimization: If no cancellation possible, run synchronously to save scheduling overhead.
            if (cancellationToken == default)
            {
                // CancellationToken.None compares equal to default. Without a token, the
                // synchronous core runs inline on the caller's thread and the result is wrapped in
                // a completed task. An exception from Exist therefore comes out of this call
                // directly, before any task exists, rather than as a faulted task.
                return Task.FromResult(Exist(key, type, region));
            }

            // Run on background thread with cancellation support.
            return Task.Run(() => Exist(key, type, region), cancellationToken);
        }

        /// <summary>
        /// Removes a cache item asynchronously for the specified key, type, and region.
        /// Supports cancellation.
        /// </summary>
        public virtual Task<bool> RemoveAsync(string key, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // With no token, there is nothing to observe, so no thread-pool hop is needed.
            if (cancellationToken == default)
            {
                // The removal has already happened when this returns. Exceptions come out of the
                // method call itself, not from awaiting the task.
                return Task.FromResult(Remove(key, type, region));
            }

            // The token is checked only before the work starts on the pool. If it is already
            // cancelled, the task ends as Canceled and Remove never runs. Once Remove has started,
            // cancelling does not stop it, and the removal can still complete.
            return Task.Run(() => Remove(key, type, region), cancellationToken);
        }

        /// <summary>
        /// Sets or updates the expiration policy for a cache item asynchronously using an absolute expiration.
        /// Supports optional cancellation.
        /// </summary>
        public virtual Task ExpireAsync(string key, CacheType type, string region, TimeSpan expiration, CancellationToken cancellationToken = default)
            => ExpireAsync(key, type, region, ExpirationMode.Absolute, expiration, cancellationToken);

        /// <summary>
        /// Sets or updates a custom expiration policy for a cache item asynchronously.
        /// Supports optional cancellation.
        /// </summary>
        public virtual Task ExpireAsync(string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The default token means no cancellation can be requested, so the expiration change
            // runs inline.
            if (cancellationToken == default)
            {
                // The call runs synchronously. Any exception from Expire comes out of this method
                // directly instead of being carried in the returned task.
                Expire(key, type, region, mode, expiration);
                // Expire returns nothing, so a shared completed task is enough to signal
                // completion.
                return Task.CompletedTask;
            }

            // Cancellation is honoured only if it arrives before the pool starts the delegate.
            // Once it is running, the expiration change is carried through regardless of the
            // token.
            return Task.Run(() => Expire(key, type, region, mode, expiration), cancellationToken);
        }

        /// <summary>
        /// Retrieves a cached value asynchronously for the specified key, type, and region.
        /// </summary>
        public virtual Task<TValue> RetrieveAsync<TValue>(string key, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // Without a token, the lookup runs inline and costs no thread-pool work.
            if (cancellationToken == default)
            {
                // A miss comes back as a completed task holding default(TValue), just like the
                // synchronous Retrieve.
                return Task.FromResult(Retrieve<TValue>(key, type, region));
            }

            // With a token, the lookup moves to the thread pool. A token cancelled before start
            // gives a Canceled task. Every fetch-or-create async overload awaits this method, so
            // it decides where their first step runs.
            return Task.Run(() => Retrieve<TValue>(key, type, region), cancellationToken);
        }

        /// <summary>
        /// Retrieves a cached value asynchronously, invoking a synchronous factory function if not found.
        /// </summary>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, string region, CancellationToken cancellationToken = default)
            => RetrieveAsync(key, func, type, region, ZeroExpirationMode.Default, cancellationToken);

        /// <summary>
        /// Retrieves a cached value asynchronously, invoking a synchronous factory function if not found
        /// and applying zero-expiration mode.
        /// </summary>
        public virtual async Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, string region, ZeroExpirationMode mode,
            CancellationToken cancellationToken = default)
        {
            // The lookup goes through the async path, so when a token is supplied it runs on the
            // thread pool. ConfigureAwait(false) means the code after it, including the
            // synchronous factory, may continue on a pool thread rather than on the caller's
            // context.
            var value = await RetrieveAsync<T>(key, type, region, cancellationToken).ConfigureAwait(false);
            // A value equal to default(T) is treated as a miss. For value types, a cached 0 or
            // false brings the factory back every time. A null func makes this a plain async
            // lookup.
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // The synchronous factory is not given the token and is not cancelled by it. If it
                // throws, the exception faults the returned task and nothing is stored.
                value = func();
                // A default result is handed back but not cached, matching the miss rule above.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The zero-expiration StoreAsync casts the mode to ExpirationMode and passes
                    // TimeSpan.Zero. Its bool result is awaited but not looked at, so a failed
                    // store still returns the fresh value. If the token is cancelled just before
                    // this, the store may not run, and the task ends as Canceled instead of
                    // returning the value.
                    await StoreAsync(key, value, type, region, mode, cancellationToken).ConfigureAwait(false);
                }
            }

            // This is the cached value, the factory value, or default(T). No lock spans the lookup
            // and the store, so concurrent misses may each have run the factory.
            return value;
        }

        /// <summary>
        /// Asynchronously retrieves a value from the cache for the specified key, type, and region.
        /// If the value does not exist and an asynchronous factory function is provided,
        /// the function will be invoked with no expiration mode.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">An asynchronous function to retrieve the value if not cached.</param>
        /// <param name="type">The cache type.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="cancellationToken">A cancellation token for the operation.</param>
        /// <returns>The cached value if found; otherwise, the result of the factory function.</returns>
        public virtual Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, CancellationToken cancellationToken = default)
            => RetrieveAsync(key, func, type, region, ZeroExpirationMode.Default, cancellationToken);

        /// <summary>
        /// Asynchronously retrieves a value from the cache for the specified key, type, and region, or computes it
        /// using an asynchronous factory with a specified expiration mode.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">An asynchronous factory function to compute the value if not cached.</param>
        /// <param name="type">The cache type.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="cancellationToken">A cancellation token for the operation.</param>
        /// <returns>The cached value if present; otherwise, the computed value from the factory function.</returns>
        public virtual async Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, ZeroExpirationMode mode,
            CancellationToken cancellationToken = default)
        {
            // The same token governs the lookup, the factory and the store, so cancelling it can
            // stop the sequence at any of these points.
            var value = await RetrieveAsync<T>(key, type, region, cancellationToken).ConfigureAwait(false);
            // Only a default(T) lookup result calls the factory. A non-default cached value is
            // returned as is.
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // The async factory receives the caller's token and can cancel its own work with
                // it. This await does not use ConfigureAwait(false), so when a context was
                // captured, the code after it resumes on that context.
                value = await func(cancellationToken);
                // A factory result equal to default(T), such as null or zero, is returned but not
                // stored, so the next call runs the factory again.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The store is awaited, so a store exception or a cancellation surfaces here
                    // and the method does not return the computed value in that case.
                    await StoreAsync(key, value, type, region, mode, cancellationToken).ConfigureAwait(false);
                }
            }

            // This is the lookup result on a hit, otherwise the factory result, whether or not it
            // was cached.
            return value;
        }

        /// <summary>
        /// Asynchronously retrieves a value from the cache for the specified key, type, and region, or computes it
        /// using a synchronous factory with an explicit expiration time.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">A synchronous factory function to compute the value if not cached.</param>
        /// <param name="type">The cache type.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="expiration">An explicit expiration time to apply when storing the value.</param>
        /// <param name="cancellationToken">A cancellation token for the operation.</param>
        /// <returns>The cached value if present; otherwise, the computed value from the factory function.</returns>
        public virtual async Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, string region, DateTime expiration,
            CancellationToken cancellationToken = default)
        {
            // Lookup first. The DateTime matters only if a new value has to be stored.
            var value = await RetrieveAsync<T>(key, type, region, cancellationToken).ConfigureAwait(false);
            // A null func or a non-default cached value skips the factory altogether.
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // The synchronous factory does not see the token. Any exception from it faults the
                // returned task.
                value = func();
                // Default results are not cached, so "default means missing" holds for the next
                // lookup as well.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The DateTime overload works out the lifetime as expiration minus the
                    // current time at the moment of storing, not at the time of the call. A slow
                    // factory therefore shortens the stored lifetime: a 10:30 deadline reached at
                    // 10:05 after a 5-minute factory run stores 25 minutes. A deadline in the past
                    // gives a negative duration.
                    await StoreAsync(key, value, type, region, expiration, cancellationToken).ConfigureAwait(false);
                }
            }

            // This is either the cached value or the computed one.
            return value;
        }

        /// <summary>
        /// Asynchronously retrieves a value from the cache for the specified key, type, and region, or computes it
        /// using an asynchronous factory with an explicit expiration time.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">An asynchronous factory function to compute the value if not cached.</param>
        /// <param name="type">The cache type.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="expiration">An explicit expiration time to apply when storing the value.</param>
        /// <param name="cancellationToken">A cancellation token for the operation.</param>
        /// <returns>The cached value if present; otherwise, the computed value from the factory function.</returns>
        public virtual async Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, DateTime expiration,
            CancellationToken cancellationToken = default)
        {
            // Lookup through the async path, with cancellation observed before it starts.
            var value = await RetrieveAsync<T>(key, type, region, cancellationToken).ConfigureAwait(false);
            // Value-type defaults count as misses here as well.
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // The factory gets the same token. The continuation resumes on the captured
                // context if there is one, because ConfigureAwait is not applied to this await.
                value = await func(cancellationToken);
                // A default factory result is not stored.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The lifetime is measured from the time of this store, after the factory has
                    // finished, so any time spent in the factory is taken off the remaining
                    // lifetime.
                    await StoreAsync(key, value, type, region, expiration, cancellationToken).ConfigureAwait(false);
                }
            }

            // This is the cached value, the computed value, or default(T).
            return value;
        }

        /// <summary>
        /// Asynchronously retrieves a value from the cache for the specified key, type, and region, or computes it
        /// using a synchronous factory with explicit expiration settings and mode.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">A synchronous factory function to compute the value if not cached.</param>
        /// <param name="type">The cache type.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The expiration duration.</param>
        /// <param name="cancellationToken">A cancellation token for the operation.</param>
        /// <returns>The cached value if present; otherwise, the computed value from the factory function.</returns>
        public virtual async Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration,
            CancellationToken cancellationToken = default)
        {
            // Lookup first. The mode and duration are passed on only when a value has to be
            // stored.
            var value = await RetrieveAsync<T>(key, type, region, cancellationToken).ConfigureAwait(false);
            // A hit here is any value other than default(T), and a null func means no creation is
            // tried.
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // The synchronous factory is not cancellable through the token. It may run on a
                // pool thread because of the ConfigureAwait(false) above.
                value = func();
                // A default(T) factory result is returned without being cached.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The mode and duration go unchanged to the core StoreAsync, which decides
                    // between inline and pool execution based on the token.
                    await StoreAsync(key, value, type, region, mode, expiration, cancellationToken).ConfigureAwait(false);
                }
            }

            // This is the lookup or factory value. A failed store does not change what is
            // returned.
            return value;
        }

        /// <summary>
        /// Asynchronously retrieves a value from the cache for the specified key, type, and region, or computes it
        /// using an asynchronous factory with explicit expiration settings and mode.
        /// </summary>
        /// <typeparam name="T">The type of the cached value.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">An asynchronous factory function to compute the value if not cached.</param>
        /// <param name="type">The cache type.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The expiration duration.</param>
        /// <param name="cancellationToken">A cancellation token for the operation.</param>
        /// <returns>The cached value if present; otherwise, the computed value from the factory function.</returns>
        public virtual async Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration,
            CancellationToken cancellationToken = default)
        {
            // The token flows into the lookup, the factory and the store alike.
            var value = await RetrieveAsync<T>(key, type, region, cancellationToken).ConfigureAwait(false);
            // A stored default for a value type cannot be told apart from a missing entry, so such
            // keys always trigger the factory.
            if (EqualityComparer<T>.Default.Equals(value, default) && null != func)
            {
                // The factory can observe cancellation through the token it receives. There is no
                // lock, so concurrent misses may each run it.
                value = await func(cancellationToken);
                // Only non-default results are cached.
                if (!EqualityComparer<T>.Default.Equals(value, default))
                {
                    // The mode and expiration are passed through untouched. The bool result is
                    // ignored.
                    await StoreAsync(key, value, type, region, mode, expiration, cancellationToken).ConfigureAwait(false);
                }
            }

            // This is the cached value on a hit, otherwise the factory result or default(T).
            return value;
        }

        /// <summary>
        /// Stores a value asynchronously in the cache using the specified key, type, and region.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, string region, CancellationToken cancellationToken = default)
            => StoreAsync(key, value, type, region, ZeroExpirationMode.Default, cancellationToken);

        /// <summary>
        /// Stores a value asynchronously in the cache with a specified zero-expiration mode.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, string region, ZeroExpirationMode mode,
            CancellationToken cancellationToken = default)
            => StoreAsync(key, value, type, region, (ExpirationMode)mode, TimeSpan.Zero, cancellationToken);

        /// <summary>
        /// Stores a value asynchronously in the cache using an absolute expiration date.
        /// </summary>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, string region, DateTime expiration,
            CancellationToken cancellationToken = default)
            => StoreAsync(key, value, type, region, ExpirationMode.Absolute, expiration.ToUniversalTime() - DateTime.UtcNow, cancellationToken);

        /// <summary>
        /// Stores a value asynchronously in the cache.
        /// </summary>
        /// <typeparam name="TValue">The type of the value being cached.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value to cache.</param>
        /// <param name="type">The cache type.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The expiration duration.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>A task representing true if the value was stored successfully; otherwise false.</returns>
        public virtual Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, string region, ExpirationMode mode,
            TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // All async store overloads end up here. CancellationToken.None equals default, so
            // calls without a token store inline, on the caller's thread.
            if (cancellationToken == default)
            {
                // The value is already stored, or refused, when this returns. An exception from
                // Store comes out of this call directly rather than through the task.
                return Task.FromResult(Store(key, value, type, region, mode, expiration));
            }

            // Once it has been queued, the store cannot be interrupted. The token only keeps it
            // from starting if cancellation comes first, and in that case the task is Canceled and
            // nothing is stored.
            return Task.Run(() => Store(key, value, type, region, mode, expiration), cancellationToken);
        }

        /// <summary>
        /// Removes all cache entries of a specific cache type and region.
        /// </summary>
        public virtual Task FlushAsync(CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // A flush without a token runs inline, with no thread-pool scheduling.
            if (cancellationToken == default)
            {
                // This clears the given type and region synchronously. Exceptions come out of the
                // method itself.
                Flush(type, region);
                // Flush returns nothing, so a completed task signals that the work has finished.
                return Task.CompletedTask;
            }

            // Cancellation stops the flush only if it comes before the delegate starts. A flush
            // that is already running finishes, whatever happens to the token.
            return Task.Run(() => Flush(type, region), cancellationToken);
        }
    }
}
