using Microsoft.Extensions.Caching;
using System;
using System.Threading.Tasks;

namespace Microsoft.AspNetCore.Http
{
    /// <summary>
    /// Request-level shortcuts that forward to the cache extensions on HttpContext.RequestServices.
    /// Each call therefore uses the service provider of the current request and keeps the same
    /// arguments and defaults.
    /// </summary>
    public static class HttpContextExtentions
    {
        /// <summary>
        /// Retrieve cache by cache key, if not exists then return default data type value
        /// 
        /// Notes: In current controller and action scope methods
        /// </summary>
        public static T CacheRetrieve<T>(this HttpContext httpContext, string key)
        {
            // Gives default(T) when the key is absent, as the summary says.
            return httpContext.RequestServices.CacheRetrieve<T>(key);
        }

        /// <summary>
        /// Retrieve cache by cache key, if not exists then return default data type value
        /// 
        /// Notes: In current controller and action scope methods
        /// </summary>
        public static Task<T> CacheRetrieveAsync<T>(this HttpContext httpContext, string key)
        {
            return httpContext.RequestServices.CacheRetrieveAsync<T>(key);
        }

        /// <summary>
        /// Store cache value by key
        /// 
        /// Notes: In current controller and action scope methods
        /// </summary>
        public static void CacheStore<T>(this HttpContext httpContext, string key, T value, TimeSpan? expiry = null)
        {
            // When expiry is null, the null is passed on unchanged, and the forwarded method
            // decides the lifetime.
            httpContext.RequestServices.CacheStore<T>(key, value, expiry);
        }


        /// <summary>
        /// Store cache value by key
        /// 
        /// Notes: In current controller and action scope methods
        /// </summary>
        public static Task CacheStoreAsync<T>(this HttpContext httpContext, string key, T value, TimeSpan? expiry = null)
        {
            return httpContext.RequestServices.CacheStoreAsync<T>(key, value, expiry);
        }

        /// <summary>
        /// Remove cache by cache key
        /// 
        /// Notes: In current controller and action scope methods
        /// </summary>
        public static void CacheRemove(this HttpContext httpContext, string key)
        {
            // Removes only the exact key given. A key built by CacheHelper includes its
            // parentheses and formatted argument values, so the same text must be passed here.
            httpContext.RequestServices.CacheRemove(key);
        }

        /// <summary>
        /// Remove cache by cache key
        /// 
        /// Notes: In current controller and action scope methods
        /// </summary>
        public static Task CacheRemoveAsync(this HttpContext httpContext, string key)
        {
            return httpContext.RequestServices.CacheRemoveAsync(key);
        }
    }
}
