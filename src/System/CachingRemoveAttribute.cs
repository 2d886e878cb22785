/*
 * After the intercepted method returns a non-null value, removes one general-cache entry of a
 * target method. With a namespace and class, the key is built from the current call and the region
 * from the name triple. Otherwise the target method is resolved by type, where null means the
 * intercepted method's declaring type. The key and arguments then come from the call and
 * ParamFormat, and the region from the method. When IsRefresh is set, that method is then invoked
 * on a service of its declaring type.
 */
using System.Threading.Tasks;
using VelraTro.Caching;
using VelraTro.DynamicProxy;
using Microsoft.Extensions.Caching;

namespace System;

/// <summary>
/// AllowMultiple lets one method clear entries of several targets, and each attribute instance runs
/// on its own.
/// </summary>
[AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
public class CachingRemoveAttribute : CacheAttribute
{
    private string _cacheKey;
    private string _cacheRegion;
    private ICache _cache;

    protected Type MethodType { get; private set; }

    protected string NamespaceName { get; private set; }

    protected string ClassName { get; private set; }

    protected string MethodName { get; private set; }

    protected string ParamFormat { get; private set; }

    /// <summary>
    /// Both constructors set this to false; only CachingRefreshAttribute turns it on.
    /// </summary>
    protected bool IsRefresh { get; set; }

    public CachingRemoveAttribute(Type type, string name, string format)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name), L.Get("MethodName_Required", "方法名称不能为空"));
        }

        MethodType = type;
        MethodName = name;
        // Shorter overloads pass an empty format.
        ParamFormat = format;
        IsRefresh = false;
    }

    public CachingRemoveAttribute(string namespaceName, string className, string name, string format)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name), L.Get("MethodName_Required", "方法名称不能为空"));
        }

        NamespaceName = namespaceName;
        ClassName = className;
        MethodName = name;
        ParamFormat = format;
        IsRefresh = false;
    }

    public CachingRemoveAttribute(Type type, string name) : this(type, name, string.Empty) { }

    public CachingRemoveAttribute(string namespaceName, string className, string name) : this(namespaceName, className, name, string.Empty) { }

    /// <summary>
    /// The cast chooses the Type overload, since a bare null would match both three-argument
    /// constructors.
    /// </summary>
    public CachingRemoveAttribute(string name, string format) : this((Type)null, name, format) { }

    public CachingRemoveAttribute(string name) : this(name, string.Empty) { }

    protected override async Task ExecutedAsync(InterceptorContext context)
    {
        if (context.HasValue && context.ReturnValue is not null)
        {
            _cache ??= CacheHelper.GetCacheManager(context.ServiceProvider);
            if (_cache is not null)
            {
                if (!string.IsNullOrWhiteSpace(NamespaceName) && !string.IsNullOrWhiteSpace(ClassName))
                {
                    // This path builds the key from the context alone and ignores ParamFormat.
                    _cacheKey = CacheHelper.GenerateCacheKey(context);
                    _cacheRegion = CacheHelper.GetCacheRegion(NamespaceName, ClassName, MethodName);
                    await _cache.RemoveAsync(_cacheKey, CacheType.General, _cacheRegion).ConfigureAwait(false);
                }
                else
                {
                    MethodType ??= context.ServiceMethod.DeclaringType;
                    var method = CacheHelper.GetCachingMethod(MethodType, MethodName);
                    if (method != default)
                    {
                        (string cacheKey, object[] arguments) = CacheHelper.GenerateCacheKey(context, method, ParamFormat);
                        _cacheRegion = CacheHelper.GetCacheRegion(method);
                        await _cache.RemoveAsync(cacheKey, CacheType.General, _cacheRegion).ConfigureAwait(false);

                        if (IsRefresh)
                        {
                            // If no service is registered under the declaring type, the entry
                            // stays removed and nothing is refreshed.
                            var obj = context?.ServiceProvider?.GetService(method.DeclaringType);
                            if (obj is not null)
                            {
                                // The call is synchronous, and its return value is discarded.
                                method.Invoke(obj, arguments);
                            }
                        }
                    }
                }
            }
        }
    }
}
