/*
 * Before the intercepted method runs, looks up a cached result in the general cache. The key is
 * built from the call, and the region is named by a namespace, class and method-name triple. On a
 * hit it puts the cached object into the context as the return value. On a miss, or with no cache
 * manager, the context is left as it was.
 */
using System.Threading.Tasks;
using VelraTro.Caching;
using VelraTro.DynamicProxy;
using Microsoft.Extensions.Caching;

namespace System;

[AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
public class CachingReadOnlyAttribute : CacheReadReadWriteAttribute
{
    private string _cacheKey;
    private string _cacheRegion;
    private ICache _cache;

    protected string NamespaceName { get; private set; }

    protected string ClassName { get; private set; }

    protected string MethodName { get; private set; }

    /// <summary>
    /// Only the name is checked; a null namespace or class is passed on to region building
    /// unchanged.
    /// </summary>
    public CachingReadOnlyAttribute(string namespaceName, string className, string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name), L.Get("MethodName_Required", "方法名称不能为空"));
        }

        NamespaceName = namespaceName;
        ClassName = className;
        MethodName = name;
    }

    /// <summary>
    /// The key is built from each call's own arguments; the region is computed on the first call
    /// and reused by every later call through this attribute instance.
    /// </summary>
    protected override async Task ExecutingAsync(InterceptorContext context)
    {
        _cache ??= CacheHelper.GetCacheManager(context.ServiceProvider);
        if (_cache is not null)
        {
            _cacheKey = CacheHelper.GenerateCacheKey(context);
            _cacheRegion = string.IsNullOrWhiteSpace(_cacheRegion) ? CacheHelper.GetCacheRegion(NamespaceName, ClassName, MethodName) : _cacheRegion;

            var result = await _cache.RetrieveAsync<object>(_cacheKey, CacheType.General, _cacheRegion).ConfigureAwait(false);
            // A null from the store counts as a miss, so a cached null can never short-circuit a
            // call.
            if (result is not null)
            {
                context.ReturnValue = result;
                // HasValue is set together with ReturnValue; the clear and remove attributes check
                // this same flag before they act.
                context.HasValue = true;
            }
        }
    }
}
