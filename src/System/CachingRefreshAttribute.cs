/*
 * Turns the removal into a refresh: after the entry is removed, the target method is invoked again
 * with the arguments recovered during key generation.
 */
using VelraTro.DynamicProxy;

namespace System;

[AttributeUsage(AttributeTargets.Method, Inherited = true)]

public class CachingRefreshAttribute : CachingRemoveAttribute
{
    public CachingRefreshAttribute(Type type, string name, string format) : base(type, name, format)
    {
        // The base constructors reset this flag to false, so it must be set here, after the base
        // call.
        IsRefresh = true;
    }

    public CachingRefreshAttribute(Type type, string name) : this(type, name, string.Empty) { }

    public CachingRefreshAttribute(string name, string format) : this(null, name, format) { }

    public CachingRefreshAttribute(string name) : this(name, string.Empty) { }
}
