using VelraTro.DynamicProxy;
using System;

namespace System
{
    /// <summary>
    /// Defines a customized cache attribute which must be inherited by all caching attribute implementation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public abstract class CacheAttribute : InterceptorAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CacheAttribute"/> class.
        /// </summary>
        protected CacheAttribute() : base() { }

        /// <inheritdoc />
        public override int Order => 0;
    }
}
