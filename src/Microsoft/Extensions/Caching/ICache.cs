using VelraTro.Caching;
using System;

namespace Microsoft.Extensions.Caching
{
    /// <summary>
    /// Provides an interface for the underlying data store.
    /// Implement this interface to create a caching handler.
    /// </summary>
    public partial interface ICache
    {
        /// <summary>
        /// Checks if a specified key exists in the cache manager.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <returns>True if the specified key exists, otherwise false.</returns>
        bool Exist(string key);
        /// <summary>
        /// Checks if a specified key exists in the cache manager.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <returns>True if the specified key exists in the cache, otherwise false.</returns>
        bool Exist(string key, CacheType type);
        /// <summary>
        /// Checks if a specified key exists in the cache manager.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>True if the specified key exists in the cache, otherwise false.</returns>
        bool Exist(string key, string region);
        /// <summary>
        /// Checks if a specified key exists in the cache manager.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>True if the specified key exists in the cache, otherwise false.</returns>
        bool Exist(string key, CacheType type, string region);

        /// <summary>
        /// Removes an item with the specified key from the cache manager.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <returns>True if the item is successfully found and removed; otherwise, false.</returns>
        bool Remove(string key);
        /// <summary>
        /// Removes an item with the specified key from the cache manager.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <returns>True if the item is successfully found and removed; otherwise, false.</returns>
        bool Remove(string key, CacheType type);
        /// <summary>
        /// Removes an item with the specified key from the cache manager.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>True if the item is successfully found and removed; otherwise, false.</returns>
        bool Remove(string key, string region);
        /// <summary>
        /// Removes an item with the specified key from the cache manager.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>True if the item is successfully found and removed; otherwise, false.</returns>
        bool Remove(string key, CacheType type, string region);

        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <returns>The value from the cache; default if the key was not found.</returns>
        T Retrieve<T>(string key);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <returns>The value from the cache; default if the key was not found.</returns>
        T Retrieve<T>(string key, CacheType type);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>The value from the cache; default if the key was not found.</returns>
        T Retrieve<T>(string key, string region);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>The value from the cache; default if the key was not found.</returns>
        T Retrieve<T>(string key, CacheType type, string region);

        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, CacheType type);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, string region);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, CacheType type, string region);

        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="mode">The zero expiration mode.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, ZeroExpirationMode mode);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="mode">The zero expiration mode.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, CacheType type, ZeroExpirationMode mode);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The zero expiration mode.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, string region, ZeroExpirationMode mode);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The zero expiration mode.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, CacheType type, string region, ZeroExpirationMode mode);

        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, DateTime expiration);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, CacheType type, DateTime expiration);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, string region, DateTime expiration);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, CacheType type, string region, DateTime expiration);

        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, CacheType type, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, string region, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Retrieves the value for the given key from the cache.
        /// </summary>
        /// <typeparam name="T">The type of the value being retrieved.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="func">The func used to retrieve the data for the value when missing from the cache.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>The value from the cache; new value if the key was not found.</returns>
        T Retrieve<T>(string key, Func<T> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration);

        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, CacheType type);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, string region);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, CacheType type, string region);

        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="mode">The zero expiration mode.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, ZeroExpirationMode mode);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="mode">The zero expiration mode.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, CacheType type, ZeroExpirationMode mode);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The zero expiration mode.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, string region, ZeroExpirationMode mode);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The zero expiration mode.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, CacheType type, string region, ZeroExpirationMode mode);

        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, DateTime expiration);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, CacheType type, DateTime expiration);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, string region, DateTime expiration);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, CacheType type, string region, DateTime expiration);

        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, CacheType type, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, string region, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Stores the specified value with the specified key.
        /// </summary>
        /// <typeparam name="TValue">The type of item being added.</typeparam>
        /// <param name="key">The cache key.</param>
        /// <param name="value">The value of the key/value pair to be added.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        /// <returns>True if all value has been successfully to be stored; otherwise, false. If an error occurs, this function returns false.</returns>
        bool Store<TValue>(string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration);

        /// <summary>
        /// Modifies the expiration of the specified cache key.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        void Expire(string key, TimeSpan expiration);
        /// <summary>
        /// Modifies the expiration of the specified cache key.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="mode">The cache value expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        void Expire(string key, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Modifies the expiration of the specified cache key.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        void Expire(string key, CacheType type, TimeSpan expiration);
        /// <summary>
        /// Modifies the expiration of the specified cache key.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="mode">The cache value expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        void Expire(string key, CacheType type, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Modifies the expiration of the specified cache key.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        void Expire(string key, string region, TimeSpan expiration);
        /// <summary>
        /// Modifies the expiration of the specified cache key.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The cache value expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        void Expire(string key, string region, ExpirationMode mode, TimeSpan expiration);
        /// <summary>
        /// Modifies the expiration of the specified cache key.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        void Expire(string key, CacheType type, string region, TimeSpan expiration);
        /// <summary>
        /// Modifies the expiration of the specified cache key.
        /// </summary>
        /// <param name="key">The cache key.</param>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        /// <param name="mode">The cache value expiration mode.</param>
        /// <param name="expiration">The absolute expiration time.</param>
        void Expire(string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration);

        /// <summary>
        /// Indicates whether the cache manager is running or not.
        /// </summary>
        /// <returns>True, if the cache manager is running; otherwise, false.</returns>
        bool IsRunning() => true;

        /// <summary>
        /// Flushes the cache manager data.
        /// </summary>
        void Flush();
        /// <summary>
        /// Flushes the cache manager data by type.
        /// </summary>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        void Flush(CacheType type);
        /// <summary>
        /// Flushes the cache manager data by region.
        /// </summary>
        /// <param name="region">The cache region.</param>
        void Flush(string region);
        /// <summary>
        /// Flushes the cache manager data by type and region.
        /// </summary>
        /// <param name="type">The cache manager type, i.e. Memory, Local, Distributed or General.</param>
        /// <param name="region">The cache region.</param>
        void Flush(CacheType type, string region);
    }
}
