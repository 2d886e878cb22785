/*
 * After the intercepted method returns a non-null value, flushes the whole general-cache region
 * that belongs to a target method. The region comes from a namespace, class and method-name triple
 * when both namespace and class are non-blank. Otherwise it comes from a method resolved by type
 * and name, where a null type means the intercepted method's declaring type. The cache manager is
 * fetched from the call's service provider on first use and kept on the attribute instance for
 * later calls.
 */
using System.Threading.Tasks;
using VelraTro.Caching;
using VelraTro.DynamicProxy;
using Microsoft.Extensions.Caching;

namespace System;

[AttributeUsage(AttributeTargets.Method, Inherited = true)]
public class CachingClearAttribute : CacheAttribute
{
    /// <summary>
    /// Recomputed on every flush; it keeps only the region from the most recent call.
    /// </summary>
    private string _cacheRegion;
    private ICache _cache;

    public Type MethodType { get; private set; }

    public string MethodName { get; private set; }

    internal string NamespaceName { get; private set; }

    internal string ClassName { get; private set; }

    /// <summary>
    /// Targets a method by type and name; a null type stands for the type that declares the
    /// intercepted method.
    /// </summary>
    public CachingClearAttribute(Type type, string name)
    {
        // Only the name is checked, and a whitespace-only name also throws; a null type is
        // accepted.
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name), L.Get("MethodName_Required", "方法名称不能为空"));
        }

        MethodType = type;
        MethodName = name;
    }

    public CachingClearAttribute(string namespaceName, string className, string name)
    {
        if (string.IsNullOrWhiteSpace(name))
        {
            throw new ArgumentNullException(nameof(name), L.Get("MethodName_Required", "方法名称不能为空"));
        }

        // Namespace and class are not validated here; if either is blank, the flush falls back to
        // the type path with a null type.
        NamespaceName = namespaceName;
        ClassName = className;
        MethodName = name;
    }

    public CachingClearAttribute(string name) : this(null, name) { }

    protected override async Task ExecutedAsync(InterceptorContext context)
    {
        // A void or null return leaves the cache untouched.
        if (context.HasValue && context.ReturnValue is not null)
        {
            // If the provider yields null, the field stays null, so resolution is retried on the
            // next call.
            _cache ??= CacheHelper.GetCacheManager(context.ServiceProvider);
            if (_cache is not null)
            {
                if (!string.IsNullOrWhiteSpace(NamespaceName) && !string.IsNullOrWhiteSpace(ClassName))
                {
                    _cacheRegion = CacheHelper.GetCacheRegion(NamespaceName, ClassName, MethodName);
                    await _cache.FlushAsync(CacheType.General, _cacheRegion).ConfigureAwait(false);
                }
                else
                {
                    // Once filled from the first call, the type stays fixed for this attribute
                    // instance.
                    MethodType ??= context.ServiceMethod.DeclaringType;
                    var method = CacheHelper.GetCachingMethod(MethodType, MethodName);
                    // If no matching method is found, nothing is flushed and no error is raised.
                    if (method != default)
                    {
                        _cacheRegion = CacheHelper.GetCacheRegion(method);
                        await _cache.FlushAsync(CacheType.General, _cacheRegion).ConfigureAwait(false);
                    }
                }
            }
        }
    }
}
