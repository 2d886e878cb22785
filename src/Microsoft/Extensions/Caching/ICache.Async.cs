/*
 * Declares the asynchronous half of the partial ICache contract as four parallel groups of
 * overloads: unqualified, qualified by a string region, qualified by a CacheType, and qualified by
 * both, with the CacheType always placed before the region. Each group repeats the same eighteen
 * operations: an existence check, a removal, two expiry setters, nine retrievals, four stores and
 * a flush. Expiration is given in one of three shapes: an ExpirationMode with a TimeSpan, an
 * absolute DateTime, or a ZeroExpirationMode with no time value. Every method ends with an
 * optional CancellationToken whose default never cancels.
 */
using VelraTro.Caching;

namespace Microsoft.Extensions.Caching;

public partial interface ICache
{
    #region Instance methods (Async)

    #region Exist Remove

    /// <summary>
    /// Existence check and removal each return a bool task, so the outcome is known only after
    /// awaiting; in this group the key is the sole lookup input.
    /// </summary>
    Task<bool> ExistAsync (string key, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync (string key, CancellationToken cancellationToken = default);

    #endregion

    #region Expire

    /// <summary>
    /// The first overload takes only a TimeSpan, and the second adds an ExpirationMode to choose
    /// how that span applies. Both return a plain Task, so no success flag comes back to the
    /// caller.
    /// </summary>
    Task ExpireAsync (string key, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task ExpireAsync (string key, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Retrieve

    /// <summary>
    /// The result is annotated T?, so with nullable analysis on, callers must handle a null result
    /// for reference types.
    /// </summary>
    Task<T?> RetrieveAsync<T> (string key, CancellationToken cancellationToken = default);

    /// <summary>
    /// Factory overloads come in pairs: a synchronous Func&lt;T&gt;, and an asynchronous
    /// Func&lt;CancellationToken, Task&lt;T&gt;&gt;. Their result is declared as non-nullable T.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, Func<T> func, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<T> func, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    /// <summary>
    /// The asynchronous factory is typed to receive a CancellationToken, so a long-running producer
    /// can observe cancellation. The ZeroExpirationMode variant adds a policy without any time
    /// value.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    /// <summary>
    /// The DateTime forms give an absolute expiry point rather than a span. The signature fixes no
    /// DateTime Kind, so whatever Kind the caller passes is what reaches the implementation.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, Func<T> func, DateTime expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, DateTime expiration, CancellationToken cancellationToken = default);

    /// <summary>
    /// Takes the same ExpirationMode and TimeSpan pair as the second ExpireAsync overload, for the
    /// sync and async factory alike.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, Func<T> func, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Store

    /// <summary>
    /// Store takes the value as its own TValue, separate from the T used by RetrieveAsync, and
    /// returns a bool task. The four overloads repeat the retrieval expiration shapes: none,
    /// ZeroExpirationMode, absolute DateTime, and mode with TimeSpan.
    /// </summary>
    Task<bool> StoreAsync<TValue> (string key, TValue value, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<bool> StoreAsync<TValue> (string key, TValue value, DateTime expiration, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Flush

    /// <summary>
    /// Flush takes no key. In this group it has no qualifier, while the later groups narrow it by
    /// region, by CacheType, or by both.
    /// </summary>
    Task FlushAsync (CancellationToken cancellationToken = default);

    #endregion

    #endregion

    #region Instance methods (Async with region)

    #region Exist Remove

    /// <summary>
    /// Region overloads put a string region right after the key. Because key and region are both
    /// strings, a call with the two swapped still compiles, so callers must keep the order key,
    /// then region.
    /// </summary>
    Task<bool> ExistAsync (string key, string region, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync (string key, string region, CancellationToken cancellationToken = default);

    #endregion

    #region Expire

    /// <summary>
    /// Same two expiry shapes as the unqualified group, with the region inserted between the key
    /// and the span or mode.
    /// </summary>
    Task ExpireAsync (string key, string region, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task ExpireAsync (string key, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Retrieve

    Task<T> RetrieveAsync<T> (string key, string region, CancellationToken cancellationToken = default);

    /// <summary>
    /// In retrievals the region comes after the factory rather than directly after the key, just as
    /// Store places it after the value.
    /// </summary>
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

    /// <summary>
    /// When TValue is string, value and region are both strings here, so a transposed call still
    /// compiles and stores under the wrong qualifier.
    /// </summary>
    Task<bool> StoreAsync<TValue> (string key, TValue value, string region, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<bool> StoreAsync<TValue> (string key, TValue value, string region, DateTime expiration, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Flush

    /// <summary>
    /// Flush narrowed to one region, taking only the region string and the token.
    /// </summary>
    Task FlushAsync (string region, CancellationToken cancellationToken = default);

    #endregion

    #endregion

    #region Instance methods (Async with type)

    #region Exist Remove

    /// <summary>
    /// CacheType takes the position the region held in the previous group, directly after the key.
    /// </summary>
    Task<bool> ExistAsync (string key, CacheType type, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync (string key, CacheType type, CancellationToken cancellationToken = default);

    #endregion

    #region Expire

    Task ExpireAsync (string key, CacheType type, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task ExpireAsync (string key, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Retrieve

    /// <summary>
    /// Like the unqualified form, this factory-less retrieve is annotated T?, so a null result must
    /// be handled by the caller.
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

    /// <summary>
    /// Same four expiration shapes as the other Store groups, with CacheType placed between the
    /// value and any policy arguments.
    /// </summary>
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, DateTime expiration, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Flush

    /// <summary>
    /// Flush selected by CacheType alone, with no key or region.
    /// </summary>
    Task FlushAsync (CacheType type, CancellationToken cancellationToken = default);

    #endregion

    #endregion

    #region Instance methods (Async with type and region)

    #region Exist Remove

    /// <summary>
    /// The combined group takes CacheType first and the region second, keeping the order each had
    /// in its single-qualifier group.
    /// </summary>
    Task<bool> ExistAsync (string key, CacheType type, string region, CancellationToken cancellationToken = default);
    Task<bool> RemoveAsync (string key, CacheType type, string region, CancellationToken cancellationToken = default);

    #endregion

    #region Expire

    Task ExpireAsync (string key, CacheType type, string region, TimeSpan expiration, CancellationToken cancellationToken = default);
    Task ExpireAsync (string key, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Retrieve

    Task<T> RetrieveAsync<T> (string key, CacheType type, string region, CancellationToken cancellationToken = default);

    /// <summary>
    /// Each factory retrieve here takes the key, the factory, the CacheType and the region in that
    /// fixed order, followed by any policy arguments.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, string region, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default);
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default);

    Task<T> RetrieveAsync<T> (string key, Func<T> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);
    /// <summary>
    /// The async factory with the full mode-and-span policy is the most specific retrieve: every
    /// argument before the token is required.
    /// </summary>
    Task<T> RetrieveAsync<T> (string key, Func<CancellationToken, Task<T>> func, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Store

    /// <summary>
    /// The value comes before the CacheType and region, so for string values the value and region
    /// are again both strings and easy to misplace.
    /// </summary>
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, string region, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, string region, ZeroExpirationMode mode, CancellationToken cancellationToken = default);

    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, string region, DateTime expiration, CancellationToken cancellationToken = default);
    Task<bool> StoreAsync<TValue> (string key, TValue value, CacheType type, string region, ExpirationMode mode, TimeSpan expiration, CancellationToken cancellationToken = default);

    #endregion

    #region Flush

    /// <summary>
    /// Flush narrowed by both CacheType and region. Like every Flush and Expire overload, it
    /// returns a plain Task with no result value.
    /// </summary>
    Task FlushAsync (CacheType type, string region, CancellationToken cancellationToken = default);

    #endregion

    #endregion
}
