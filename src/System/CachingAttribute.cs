using VelraTro.Caching;
using VelraTro.DynamicProxy;
using Microsoft.Extensions.Caching;
using System.Threading.Tasks;

namespace System
{
    /// <summary>
    /// A caching attribute class which used to read and write value from/to cache manager.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class CachingAttribute : CacheReadReadWriteAttribute
    {
        /// <summary>
        /// Gets or sets the absolute expiration value in seconds.
        /// </summary>
        protected int Expiration;
        /// <summary>
        /// Gets or sets the cache expiration mode.
        /// </summary>
        protected ExpirationMode Mode;

        private string _cacheKey;
        private string _cacheRegion;
        private ICache _cache;

        /// <summary>
        /// Initializes a new instance of the <see cref="CachingAttribute"/> class.
        /// </summary>
        /// <param name="expiration">The absolute expiration value in seconds from UtcNow.</param>
        public CachingAttribute(int expiration)
            : this(expiration, ExpirationMode.Default) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CachingAttribute"/> class.
        /// </summary>
        /// <param name="expiration">The absolute expiration value in seconds from UtcNow.</param>
        /// <param name="mode">The cache expiration mode.</param>
        public CachingAttribute(int expiration, ExpirationMode mode)
        {
            Expiration = expiration;
            Mode = mode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CachingAttribute"/> class, with zero expiration value.
        /// </summary>
        public CachingAttribute() 
            : this(0) { }

        /// <summary>
        /// A method which executes before the intercepted method.
        /// </summary>
        /// <param name="context">The intercepted method information.</param>
        protected override async Task ExecutingAsync(InterceptorContext context)
        {
            if (_cache is null)
            {
                _cache = CacheHelper.GetCacheManager(context.ServiceProvider);
            }

            // Without a resolvable cache manager the call proceeds with no lookup.
            if (_cache is null) return;

            // The key is built from this call's arguments; only the region is kept by the attribute
            // instance.
            _cacheKey = CacheHelper.GenerateCacheKey(context);
            _cacheRegion = string.IsNullOrWhiteSpace(_cacheRegion) ? CacheHelper.GetCacheRegion(context.ServiceMethod) : _cacheRegion;

            // A null value is treated as a miss, so a method whose real result is null is never
            // short-circuited.
            var retVal = await _cache.RetrieveAsync<object>(_cacheKey, CacheType.General, _cacheRegion).ConfigureAwait(false);
            if (retVal != null)
            {
                // Setting HasValue tells the interceptor a result is already present; the cached
                // object replaces the method's return value.
                context.ReturnValue = retVal;
                context.HasValue = true;
            }
        }

        /// <summary>
        /// A method which executes after the intercepted method.
        /// </summary>
        /// <param name="context">The intercepted method information.</param>
        protected override async Task ExecutedAsync(InterceptorContext context)
        {
            if (!context.HasValue) return;

            var retVal = context.ReturnValue;
            // Null results are never stored, which keeps the lookup's null-means-miss rule
            // consistent.
            if (retVal is null) return;

            if (_cache is null)
            {
                _cache = CacheHelper.GetCacheManager(context.ServiceProvider);
            }

            if (_cache is null) return;

            _cacheKey = CacheHelper.GenerateCacheKey(context);
            _cacheRegion = string.IsNullOrWhiteSpace(_cacheRegion) ? CacheHelper.GetCacheRegion(context.ServiceMethod) : _cacheRegion;

            // Expiration is in seconds. For example, 30 gives a 30-second span, while zero or a
            // negative value is passed as TimeSpan.Zero with the same mode.
            if (Expiration > 0)
            {
                await _cache.StoreAsync(_cacheKey, retVal, CacheType.General, _cacheRegion, Mode, TimeSpan.FromSeconds(Expiration)).ConfigureAwait(false);
            }
            else
            {
                await _cache.StoreAsync(_cacheKey, retVal, CacheType.General, _cacheRegion, Mode, TimeSpan.Zero).ConfigureAwait(false);
            }
        }
    }
}
