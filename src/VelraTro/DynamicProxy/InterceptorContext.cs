using System;
using System.Reflection;

namespace VelraTro.DynamicProxy
{
    /// <summary>
    /// Holds the intercepted call: the method, its arguments and its return value.
    /// </summary>
    public class InterceptorContext
    {
        /// <summary>
        /// Gets or sets the service provider the interceptors resolve their services from.
        /// </summary>
        public IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// Gets or sets the intercepted service method.
        /// </summary>
        public MethodInfo ServiceMethod { get; set; }

        /// <summary>
        /// Gets or sets the arguments of the intercepted call.
        /// </summary>
        public object[] Parameters { get; set; }

        /// <summary>
        /// Gets or sets the return value of the call.
        /// </summary>
        public object ReturnValue { get; set; }

        /// <summary>
        /// Gets or sets whether <see cref="ReturnValue"/> holds the call's result.
        /// </summary>
        public bool HasValue { get; set; }
    }
}
