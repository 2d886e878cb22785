/*
 * Builds a DispatchProxy for a service interface that routes every call through Invoke, which
 * reads the InterceptorAttributes of the interface method, sorts them by Order and runs them
 * around the target call. InterceptAsync shares one InterceptorContext among the interceptors. All
 * ExecutingAsync steps run first, and the target is called only if none of them set HasValue. Then
 * all ExecutedAsync steps run in the same ascending order. Invoke finally adapts the resulting
 * Task<object> to the method's return type.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace VelraTro.DynamicProxy
{
    /// <summary>
    /// A proxy of a service interface that runs the <see cref="InterceptorAttribute"/>s of each
    /// called interface method around the call to the implementation.
    /// </summary>
    public class InterceptorProxy : DispatchProxy
    {
        private object _target;
        private IServiceProvider _serviceProvider;

        /// <summary>
        /// Creates a proxy of <typeparamref name="TService"/> over the specified implementation.
        /// </summary>
        /// <typeparam name="TService">The service interface.</typeparam>
        /// <param name="target">The implementation the calls go to.</param>
        /// <param name="serviceProvider">The service provider handed to the interceptors.</param>
        /// <returns>The proxy.</returns>
        public static TService Create<TService>(TService target, IServiceProvider serviceProvider)
        {
            var proxy = DispatchProxy.Create<TService, InterceptorProxy>();
            // The created object is an InterceptorProxy, but a value of the generic TService must
            // pass through object to be cast to it.
            var interceptor = (InterceptorProxy)(object)proxy;
            interceptor._target = target;
            interceptor._serviceProvider = serviceProvider;
            return proxy;
        }

        /// <inheritdoc />
        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // Each call reads the attributes anew, so every call has its own instances.
            var interceptors = targetMethod.GetCustomAttributes<InterceptorAttribute>(true).OrderBy(i => i.Order).ToArray();
            if (interceptors.Length == 0)
            {
                // Without interceptors the call goes straight to the target and returns its value
                // or task unchanged.
                return Call(targetMethod, args);
            }

            var task = InterceptAsync(targetMethod, args, interceptors);
            var returnType = targetMethod.ReturnType;
            if (returnType == typeof(Task))
            {
                return task;
            }
            if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
            {
                // A Task<object> can't be returned where a Task<T> is expected, so CastAsync is
                // closed over T by reflection to wrap it.
                return typeof(InterceptorProxy).GetMethod(nameof(CastAsync), BindingFlags.NonPublic | BindingFlags.Static)
                    .MakeGenericMethod(returnType.GetGenericArguments()[0])
                    .Invoke(null, [task]);
            }
            // Synchronous methods block on the pipeline; GetResult rethrows the original exception
            // instead of an AggregateException.
            return task.GetAwaiter().GetResult();
        }

        private async Task<object> InterceptAsync(MethodInfo method, object[] args, InterceptorAttribute[] interceptors)
        {
            var context = new InterceptorContext { ServiceProvider = _serviceProvider, ServiceMethod = method, Parameters = args };
            foreach (var interceptor in interceptors)
            {
                await interceptor.OnExecutingAsync(context).ConfigureAwait(false);
            }

            // An interceptor that already filled ReturnValue, such as on a cache hit, makes the
            // target call be skipped.
            if (!context.HasValue)
            {
                // If the target throws, the exception leaves InterceptAsync here and no
                // ExecutedAsync step runs.
                var result = Call(method, args);
                if (result is Task task)
                {
                    await task.ConfigureAwait(false);
                    // For Task<T> the awaited result is read through its Result property; a plain
                    // Task yields null.
                    result = method.ReturnType.IsGenericType ? method.ReturnType.GetProperty(nameof(Task<object>.Result)).GetValue(task) : null;
                }
                context.ReturnValue = result;
                context.HasValue = true;
            }

            foreach (var interceptor in interceptors)
            {
                await interceptor.OnExecutedAsync(context).ConfigureAwait(false);
            }
            return context.ReturnValue;
        }

        private object Call(MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(_target, args);
            }
            catch (TargetInvocationException e) when (e.InnerException is not null)
            {
                // Rethrows the target's own exception with its original stack trace instead of the
                // reflection wrapper; Throw always throws, so the following throw is never
                // reached.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static async Task<T> CastAsync<T>(Task<object> task) => (T)await task.ConfigureAwait(false);
    }
}
