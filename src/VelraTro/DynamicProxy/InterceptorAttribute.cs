using System;
using System.Threading.Tasks;

namespace VelraTro.DynamicProxy
{
    /// <summary>
    /// Defines an attribute that runs around the calls of the service method it stands on.
    /// </summary>
    public abstract class InterceptorAttribute : Attribute
    {
        /// <summary>
        /// Gets the order in which the interceptors of one method run.
        /// </summary>
        public virtual int Order => 0;

        /// <summary>
        /// A method which executes before the intercepted method.
        /// </summary>
        /// <param name="context">The intercepted method information.</param>
        protected virtual Task ExecutingAsync(InterceptorContext context) => Task.CompletedTask;

        /// <summary>
        /// A method which executes after the intercepted method.
        /// </summary>
        /// <param name="context">The intercepted method information.</param>
        protected virtual Task ExecutedAsync(InterceptorContext context) => Task.CompletedTask;

        /// <summary>
        /// Runs <see cref="ExecutingAsync"/> for the proxy.
        /// </summary>
        internal Task OnExecutingAsync(InterceptorContext context) => ExecutingAsync(context);

        /// <summary>
        /// Runs <see cref="ExecutedAsync"/> for the proxy.
        /// </summary>
        internal Task OnExecutedAsync(InterceptorContext context) => ExecutedAsync(context);
    }
}
