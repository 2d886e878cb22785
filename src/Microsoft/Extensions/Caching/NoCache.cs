/*
 * Implements the cache contract as a store that never holds anything. Every lookup misses, every
 * write and removal reports false, and expiry and flush calls do nothing. The Retrieve and
 * RetrieveAsync overloads that take a loader call it on every call and return its result without
 * keeping it, so the same key loads again each time. The class has no fields, so no call can
 * change what a later call sees. It does not define IsRunning, so a call through an ICache
 * reference gets the interface default of true.
 */
using VelraTro.Caching;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Extensions.Caching
{
    /// <summary>
    /// Defines default implementation of empty cache.
    /// </summary>
    public class NoCache : ICache
    {
        /// <inheritdoc />
        public bool Exist(string key)
        {
            // Returns false because nothing is ever stored. The key is never read, so a null or
            // empty key also returns false instead of throwing.
            return false;
        }

        /// <inheritdoc />
        public bool Exist(string key, CacheType type)
        {
            // The cache type is ignored. Asking about Memory, Distributed or any other type gives
            // the same miss.
            return false;
        }

        /// <inheritdoc />
        public bool Exist(string key, string region)
        {
            // The region is ignored as well. With no regions, the region overloads of Remove and
            // Flush also have nothing to act on.
            return false;
        }

        /// <inheritdoc />
        public bool Exist(string key, CacheType type, string region)
        {
            // Gives the same answer as the key-only overload. A caller that checks Exist before
            // Retrieve will always take its miss path.
            return false;
        }

        /// <inheritdoc />
        public Task<bool> ExistAsync(string key, CancellationToken cancellationToken = default)
        {
            // Returns a task that has already finished. The token is never checked, so an already
            // cancelled token still gives a completed false, not a cancelled task.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> ExistAsync(string key, CacheType type, CancellationToken cancellationToken = default)
        {
            // Task.FromResult builds the finished task right away. Awaiting it continues at once
            // with false, whatever the cache type.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> ExistAsync(string key, string region, CancellationToken cancellationToken = default)
        {
            // The region is ignored, the same as in the synchronous Exist overload.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> ExistAsync(string key, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // Gives the same completed false as the other ExistAsync overloads.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public bool Remove(string key)
        {
            // Returns false because an item can never be found, so it can never be removed.
            // Callers that read false as "already gone" get consistent behaviour.
            return false;
        }

        /// <inheritdoc />
        public bool Remove(string key, CacheType type)
        {
            // The cache type changes nothing, since there is no store of any type to remove from.
            return false;
        }

        /// <inheritdoc />
        public bool Remove(string key, string region)
        {
            // A region-scoped removal also finds nothing and reports false.
            return false;
        }

        /// <inheritdoc />
        public bool Remove(string key, CacheType type, string region)
        {
            // Reports false for every key, type and region combination, including null arguments.
            return false;
        }

        /// <inheritdoc />
        public Task<bool> RemoveAsync(string key, CancellationToken cancellationToken = default)
        {
            // A completed false task. The token is not observed, so cancelling never changes the
            // result.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> RemoveAsync(string key, CacheType type, CancellationToken cancellationToken = default)
        {
            // Gives the same completed false result as the synchronous Remove with a cache type.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> RemoveAsync(string key, string region, CancellationToken cancellationToken = default)
        {
            // A region-scoped asynchronous removal that always completes with false.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> RemoveAsync(string key, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // The full overload completes with false just like the shorter ones.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key)
        {
            // Returns default(T): null for reference types, 0 for int, false for bool. For
            // example, Retrieve<int>("count") gives 0. Callers that need to tell a miss from a
            // real zero should ask for a nullable or reference type.
            return default;
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, CacheType type)
        {
            // The cache type is not consulted, so every type gives default(T).
            return default;
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, string region)
        {
            // A region lookup also gives default(T), since no region holds entries.
            return default;
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, CacheType type, string region)
        {
            // Gives the same default(T) as the key-only overload, whatever the type and region.
            return default;
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func)
        {
            // The loader runs on every call because its result is never kept. Two calls with the
            // same key run it twice. A null loader gives default(T) instead of a
            // NullReferenceException. An exception thrown by the loader reaches the caller
            // unchanged.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, CacheType type)
        {
            // The cache type does not change anything; the loader is still called directly.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, string region)
        {
            // The region is ignored, and the loader runs on every call.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, CacheType type, string region)
        {
            // Behaves the same as the two-argument loader overload; type and region have no
            // effect.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, ZeroExpirationMode mode)
        {
            // The zero-expiration mode is ignored because no entry is created for it to govern.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, CacheType type, ZeroExpirationMode mode)
        {
            // Neither the type nor the zero-expiration mode is used. Only the loader decides the
            // result.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, string region, ZeroExpirationMode mode)
        {
            // The region and mode are ignored, so the loader's value is returned as is.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, CacheType type, string region, ZeroExpirationMode mode)
        {
            // Every argument except the loader is ignored here.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, DateTime expiration)
        {
            // The absolute expiration is never compared with the clock. A date in the past still
            // just calls the loader.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, CacheType type, DateTime expiration)
        {
            // The type and the expiration date are both unused; the loader's value passes straight
            // through.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, string region, DateTime expiration)
        {
            // The region and the date are ignored, so the loader runs every time.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, CacheType type, string region, DateTime expiration)
        {
            // A null loader gives default(T) even with a type, region and date supplied.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, ExpirationMode mode, TimeSpan expiration)
        {
            // The mode and TimeSpan are ignored, so TimeSpan.Zero or a negative span is not
            // checked and does not throw.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, CacheType type, ExpirationMode mode, TimeSpan expiration)
        {
            // The type, mode and span are all unused; the result is only what the loader returns.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, string region, ExpirationMode mode, TimeSpan expiration)
        {
            // The region-scoped sliding or absolute settings have no effect here.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public T Retrieve<T>(string key, Func<T> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration)
        {
            // The fullest synchronous overload still reduces to calling the loader, or to
            // default(T) when it is null.
            return func is null ? default : func();
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, CancellationToken cancellationToken = default)
        {
            // A completed task holding default(T), for example null for a reference type.
            return Task.FromResult<T>(default);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CancellationToken cancellationToken = default)
        {
            // The loader runs before Task.FromResult wraps its value, on the caller's thread, so
            // it has finished before the call returns. An exception it throws comes out of the
            // call itself rather than sitting inside the returned task.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The mode is ignored. As with every Func<T> overload, the loader runs right away on
            // the caller's thread.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CancellationToken cancellationToken = default)
        {
            // The asynchronous loader gets the caller's token, and its task is handed back without
            // being awaited. Its result, fault or cancellation reaches the caller directly. A null
            // loader gives a completed default(T).
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The zero-expiration mode is ignored, and the token still flows into the loader.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The date is ignored. The loader runs immediately and its value is wrapped in a
            // completed task.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The token-aware loader's own task is returned; the expiration date is never read.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The mode and span are ignored, and the loader's value is returned as a completed
            // task.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The loader's task is passed back unchanged, so it alone decides when the caller
            // continues.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, CacheType type, CancellationToken cancellationToken = default)
        {
            // A completed default(T), whatever the cache type.
            return Task.FromResult<T>(default);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, CancellationToken cancellationToken = default)
        {
            // The type is ignored. The loader is evaluated right away, and its value is wrapped in
            // a completed task.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The type and mode are unused; the loader still runs right away.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, CancellationToken cancellationToken = default)
        {
            // The type is ignored, and the token-aware loader's task is returned directly.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // Neither the type nor the mode reaches the loader; only the token does.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The type and date are unused; the loader runs right away.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The token-aware loader decides completion, and the date is never read.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The type, mode and span are ignored, and the loader's value is wrapped at once.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The loader's task is returned untouched, so any cancellation it honours reaches the
            // caller.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, string region, CancellationToken cancellationToken = default)
        {
            // A region lookup completes with default(T).
            return Task.FromResult<T>(default);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, string region, CancellationToken cancellationToken = default)
        {
            // The region is ignored, and the loader runs on every call.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The region and mode have no effect on the loader's value.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, string region, CancellationToken cancellationToken = default)
        {
            // The region is ignored, and the loader receives the caller's token.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // Same as the overload without a mode; the zero-expiration mode is unused.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, string region, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The region and date are ignored, and the loader runs immediately.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, string region, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The loader's own task is returned as is; the region and date are unused.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The region, mode and span are ignored, and the loader's value is wrapped in a
            // completed task.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The token-aware loader's task comes back unchanged.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // Completes with default(T), which is null when T is object. When CachingAttribute's
            // cache is a NoCache instance, its General-type, region-scoped lookup here returns
            // null. The attribute then never fills in the return value, and the intercepted method
            // runs normally.
            return Task.FromResult<T>(default);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // Type and region are both ignored, and the loader's value is wrapped immediately.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The type, region and zero-expiration mode are all unused.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // The caller's token goes to the loader, and its task is returned directly.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // Same as the overload without a mode; only the loader and the token matter.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The type, region and date are ignored, and the loader runs right away.
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The token-aware loader's task is returned unchanged, whatever the date.
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<T> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The fullest Func<T> overload still just wraps the loader's value, or default(T).
            return Task.FromResult(func is null ? default : func());
        }

        /// <inheritdoc />
        public Task<T> RetrieveAsync<T>(string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The fullest token-aware overload returns the loader's task or a completed
            // default(T).
            return func is null ? Task.FromResult<T>(default) : func(cancellationToken);
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value)
        {
            // Returns false because the value is never kept. A later Retrieve of the same key
            // still misses.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, CacheType type)
        {
            // The cache type does not change the result; nothing is stored.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, string region)
        {
            // A region-scoped store also reports false.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, CacheType type, string region)
        {
            // The value, type and region are all discarded.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, ZeroExpirationMode mode)
        {
            // The zero-expiration mode is ignored because no entry is created.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, CacheType type, ZeroExpirationMode mode)
        {
            // The type and mode are unused; the result is always false.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, string region, ZeroExpirationMode mode)
        {
            // The region and mode are ignored, and nothing is kept.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, CacheType type, string region, ZeroExpirationMode mode)
        {
            // Reports false regardless of any of the arguments.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, DateTime expiration)
        {
            // The absolute date is never checked, so a past or future date gives the same false.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, CacheType type, DateTime expiration)
        {
            // The type and date are unused; the value is not stored.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, string region, DateTime expiration)
        {
            // The region and date are ignored, and the result is false.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, CacheType type, string region, DateTime expiration)
        {
            // Reports false for every type, region and date.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, ExpirationMode mode, TimeSpan expiration)
        {
            // The mode and span are ignored, so a zero or negative span does not throw.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, CacheType type, ExpirationMode mode, TimeSpan expiration)
        {
            // The type, mode and span are discarded; nothing is stored.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, string region, ExpirationMode mode, TimeSpan expiration)
        {
            // The region-scoped expiration settings have no effect, and the result is false.
            return false;
        }

        /// <inheritdoc />
        public bool Store<TValue>(string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration)
        {
            // The fullest synchronous store still reports false.
            return false;
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CancellationToken cancellationToken = default)
        {
            // A completed false task, and the token is never observed.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The zero-expiration mode is ignored; the task completes with false.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The date is ignored, and the task completes with false.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The mode and span are unused, and the task completes with false.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, CancellationToken cancellationToken = default)
        {
            // The cache type does not matter; the task completes with false.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The type and mode are ignored.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The type and date are ignored.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The type, mode and span are all discarded.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, string region, CancellationToken cancellationToken = default)
        {
            // A region-scoped store completes with false.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The region and mode are unused.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, string region, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The region and date are unused.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The region, mode and span are unused.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // The type and region are ignored; the task completes with false.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default)
        {
            // The type, region and mode have no effect.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default)
        {
            // The type, region and date have no effect.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public Task<bool> StoreAsync<TValue>(string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // This is the overload CachingAttribute calls after the method has run, with a span of
            // zero when its expiration is not positive. The attribute does not read the result, so
            // this false has no effect on it.
            return Task.FromResult(false);
        }

        /// <inheritdoc />
        public void Expire(string key, TimeSpan expiration)
        {
        }

        /// <inheritdoc />
        public void Expire(string key, ExpirationMode mode, TimeSpan expiration)
        {
        }

        /// <inheritdoc />
        public void Expire(string key, CacheType type, TimeSpan expiration)
        {
        }

        /// <inheritdoc />
        public void Expire(string key, CacheType type, ExpirationMode mode, TimeSpan expiration)
        {
        }

        /// <inheritdoc />
        public void Expire(string key, string region, TimeSpan expiration)
        {
        }

        /// <inheritdoc />
        public void Expire(string key, string region, ExpirationMode mode, TimeSpan expiration)
        {
        }

        /// <inheritdoc />
        public void Expire(string key, CacheType type, string region, TimeSpan expiration)
        {
        }

        /// <inheritdoc />
        public void Expire(string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration)
        {
        }

        /// <inheritdoc />
        public Task ExpireAsync(string key, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // Returns the shared completed task because there is no entry whose lifetime could
            // change. A key that was never stored gives no error.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ExpireAsync(string key, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The mode and span are ignored, and the call completes at once.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ExpireAsync(string key, CacheType type, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The cache type is ignored, and the call completes at once.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ExpireAsync(string key, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The type, mode and span are all unused.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ExpireAsync(string key, string region, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // A region-scoped expiry change completes without doing anything.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ExpireAsync(string key, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The region, mode and span are unused.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ExpireAsync(string key, CacheType type, string region, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The type, region and span are unused.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task ExpireAsync(string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default)
        {
            // The fullest ExpireAsync overload also completes at once with no effect.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public void Flush()
        {
        }

        /// <inheritdoc />
        public void Flush(CacheType type)
        {
        }

        /// <inheritdoc />
        public void Flush(string region)
        {
        }

        /// <inheritdoc />
        public void Flush(CacheType type, string region)
        {
        }

        /// <inheritdoc />
        public Task FlushAsync(CancellationToken cancellationToken = default)
        {
            // Nothing is held, so flushing completes immediately. The token is not checked.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task FlushAsync(CacheType type, CancellationToken cancellationToken = default)
        {
            // A flush for one cache type completes at once.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task FlushAsync(string region, CancellationToken cancellationToken = default)
        {
            // A flush for one region completes at once.
            return Task.CompletedTask;
        }

        /// <inheritdoc />
        public Task FlushAsync(CacheType type, string region, CancellationToken cancellationToken = default)
        {
            // A flush by type and region also completes without work.
            return Task.CompletedTask;
        }
    }
}
