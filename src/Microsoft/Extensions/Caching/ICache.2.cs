using VelraTro.Caching;

namespace Microsoft.Extensions.Caching;

/// <summary>
/// Contract for one application cache. Each operation comes in four scopes (plain, with a region,
/// with a CacheType, with both) and in blocking and asynchronous forms. A new overload added to one
/// scope has to be mirrored in the others or callers lose that combination.
/// </summary>
public interface ICache
{
    #region Instance methods

    #region Exist Remove

    /// <summary>
    /// Reports whether an entry is present under the key in the default scope. The result can be
    /// stale by the time the caller acts on it, so check-then-act sequences are not atomic through
    /// this contract.
    /// </summary>
    bool Exist (string key);
    /// <summary>
    /// The bool lets callers tell whether an entry was actually removed or whether none was there.
    /// </summary>
    bool Remove (string key);

    #endregion

    #region Expire

    /// <summary>
    /// Changes the lifetime of an existing entry without rewriting its value. Which kind of
    /// expiration applies when no ExpirationMode is given is left to the implementation.
    /// </summary>
    void Expire (string key, TimeSpan expiration);
    void Expire (string key, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Store

    /// <summary>
    /// The bool reports whether the value was stored. Callers that depend on the entry being
    /// present afterwards should check it rather than assume success.
    /// </summary>
    bool Store<TValue> (string key, TValue value);
    bool Store<TValue> (string key, TValue value, ZeroExpirationMode mode);
    /// <summary>
    /// Takes an absolute point in time, unlike the TimeSpan overloads, which take a duration
    /// measured under an ExpirationMode.
    /// </summary>
    bool Store<TValue> (string key, TValue value, DateTime expiration);
    bool Store<TValue> (string key, TValue value, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Retrieve

    /// <summary>
    /// Returns the cached value for the key. Unlike the overloads that take a func, it never builds
    /// a missing value.
    /// </summary>
    T Retrieve<T> (string key);
    /// <summary>
    /// The func is the factory for a missing value. The expiration arguments on the longer
    /// overloads describe how the built value is kept.
    /// </summary>
    T Retrieve<T> (string key, Func<T> func);
    T Retrieve<T> (string key, Func<T> func, ZeroExpirationMode mode);
    T Retrieve<T> (string key, Func<T> func, DateTime expiration);
    T Retrieve<T> (string key, Func<T> func, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Flush

    /// <summary>
    /// Clears the default scope. The region and CacheType overloads narrow what is cleared.
    /// </summary>
    void Flush();

    #endregion

    #endregion

    #region Instance methods (with region)

    #region Exist Remove

    /// <summary>
    /// Region overloads put the region after the key and value but before any expiration argument.
    /// Type-and-region overloads keep CacheType before region, so positional callers must follow
    /// that order.
    /// </summary>
    bool Exist (string key, string region);
    bool Remove (string key, string region);

    #endregion

    #region Expire

    void Expire (string key, string region, TimeSpan expiration);
    void Expire (string key, string region, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Store

    bool Store<TValue> (string key, TValue value, string region);
    bool Store<TValue> (string key, TValue value, string region, ZeroExpirationMode mode);
    bool Store<TValue> (string key, TValue value, string region, DateTime expiration);
    bool Store<TValue> (string key, TValue value, string region, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Retrieve

    T Retrieve<T> (string key, string region);
    T Retrieve<T> (string key, Func<T> func, string region);
    T Retrieve<T> (string key, Func<T> func, string region, ZeroExpirationMode mode);
    T Retrieve<T> (string key, Func<T> func, string region, DateTime expiration);
    T Retrieve<T> (string key, Func<T> func, string region, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Flush

    void Flush (string region);

    #endregion

    #endregion

    #region Instance methods (with type)

    #region Exist Remove

    bool Exist (string key, CacheType type);
    bool Remove (string key, CacheType type);

    #endregion

    #region Expire

    void Expire (string key, CacheType type, TimeSpan expiration);
    void Expire (string key, CacheType type, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Store

    bool Store<TValue> (string key, TValue value, CacheType type);
    bool Store<TValue> (string key, TValue value, CacheType type, ZeroExpirationMode mode);
    bool Store<TValue> (string key, TValue value, CacheType type, DateTime expiration);
    bool Store<TValue> (string key, TValue value, CacheType type, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Retrieve

    T Retrieve<T> (string key, CacheType type);
    T Retrieve<T> (string key, Func<T> func, CacheType type);
    T Retrieve<T> (string key, Func<T> func, CacheType type, ZeroExpirationMode mode);
    T Retrieve<T> (string key, Func<T> func, CacheType type, DateTime expiration);
    T Retrieve<T> (string key, Func<T> func, CacheType type, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Flush

    void Flush (CacheType type);

    #endregion

    #endregion

    #region Instance methods (with type and region)

    #region Exist Remove

    bool Exist (string key, CacheType type, string region);
    bool Remove (string key, CacheType type, string region);

    #endregion

    #region Expire

    void Expire (string key, CacheType type, string region, TimeSpan expiration);
    void Expire (string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Store

    bool Store<TValue> (string key, TValue value, CacheType type, string region);
    bool Store<TValue> (string key, TValue value, CacheType type, string region, ZeroExpirationMode mode);
    bool Store<TValue> (string key, TValue value, CacheType type, string region, DateTime expiration);
    bool Store<TValue> (string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Retrieve

    T Retrieve<T> (string key, CacheType type, string region);
    T Retrieve<T> (string key, Func<T> func, CacheType type, string region);
    T Retrieve<T> (string key, Func<T> func, CacheType type, string region, ZeroExpirationMode mode);
    T Retrieve<T> (string key, Func<T> func, CacheType type, string region, DateTime expiration);
    T Retrieve<T> (string key, Func<T> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration);

    #endregion

    #region Flush

    void Flush (CacheType type, string region);

    #endregion

    #endregion

    #region Instance methods (Async)

    #region Exist Remove

    /// <summary>
    /// Every async member takes the CancellationToken last with a default value. New parameters
    /// must go before it, or existing callers that pass a token positionally stop compiling.
    /// </summary>
    Task<bool> ExistAsync (string key, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync (string key, CancellationToken cancellationToken = default);

    #endregion

    #region Expire

    Task ExpireAsync (string key, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task ExpireAsync (string key, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Retrieve

    /// <summary>
    /// Annotated as possibly null, so callers must handle a null or default result when nothing is
    /// cached under the key.
    /// </summary>
    Task<T?> RetrieveAsync<T> (string key, CancellationToken cancellationToken = default);

    /// <summary>
    /// A parameterless lambda binds to the Func&lt;T&gt; overload, while a lambda taking one
    /// argument binds to the Func&lt;CancellationToken, Task&lt;T&gt;&gt; overload. Whether the
    /// factory is async is chosen by the lambda's shape.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, Func<T> func, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<T> func, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    /// <summary>
    /// The async factory is handed a CancellationToken, so building a missing value can observe
    /// cancellation instead of running to completion.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, DateTime expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, DateTime expiration, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Store

    /// <summary>
    /// Store overloads come after Retrieve in the async group, reversing the order used by the
    /// blocking group. The set of shapes is the same in both.
    /// </summary>
    Task<bool> StoreAsync<TValue> (string key, TValue value, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<bool> StoreAsync<TValue> (string key, TValue value, DateTime expiration, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Flush

    Task FlushAsync (CancellationToken cancellationToken = default);

    #endregion

    #endregion

    #region Instance methods (Async with region)

    #region Exist Remove

    Task<bool> ExistAsync (string key, string region, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync (string key, string region, CancellationToken cancellationToken = default);

    #endregion

    #region Expire

    Task ExpireAsync (string key, string region, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task ExpireAsync (string key, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Retrieve

    /// <summary>
    /// Unlike the key-only and CacheType-only async forms, this one is not annotated as possibly
    /// null. A caller switching between scopes gets different nullable warnings for the same
    /// lookup.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, string region, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, string region, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<T> func, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, string region, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, string region, DateTime expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, string region, DateTime expiration, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Store

    Task<bool> StoreAsync<TValue> (string key, TValue value, string region, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<bool> StoreAsync<TValue> (string key, TValue value, string region, DateTime expiration, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Flush

    Task FlushAsync (string region, CancellationToken cancellationToken = default);

    #endregion

    #endregion

    #region Instance methods (Async with type)

    #region Exist Remove

    Task<bool> ExistAsync (string key, CacheType type, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync (string key, CacheType type, CancellationToken cancellationToken = default);

    #endregion

    #region Expire

    Task ExpireAsync (string key, CacheType type, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task ExpireAsync (string key, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Retrieve

    /// <summary>
    /// Annotated as possibly null, like the key-only form. Callers must handle a missing entry.
    /// </summary>
    Task<T?> RetrieveAsync<T> (string key, CacheType type, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, DateTime expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, DateTime expiration, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Store

    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, DateTime expiration, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Flush

    Task FlushAsync (CacheType type, CancellationToken cancellationToken = default);

    #endregion

    #endregion

    #region Instance methods (Async with type and region)

    #region Exist Remove

    Task<bool> ExistAsync (string key, CacheType type, string region, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync (string key, CacheType type, string region, CancellationToken cancellationToken = default);

    #endregion

    #region Expire

    Task ExpireAsync (string key, CacheType type, string region, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task ExpireAsync (string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Retrieve

    /// <summary>
    /// Not annotated as possibly null, matching the region form rather than the CacheType-only
    /// form.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, CacheType type, string region, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, string region, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Store

    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, string region, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Flush

    /// <summary>
    /// Limits clearing to one region within one cache type. The other flush overloads cover wider
    /// scopes.
    /// </summary>
    Task FlushAsync (CacheType type, string region, CancellationToken cancellationToken = default);

    #endregion

    #endregion
}
