using System;
using Autofac.Core;
using Castle.DynamicProxy;

namespace Autofac.Extras.DynamicProxy
{
    /// <summary>
    /// Identifies an Autofac service that should be intercepted.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    internal class InterceptAttribute : Attribute
    {
        /// <summary>
        /// Gets the service of the interceptor.
        /// </summary>
        internal Service InterceptorService { get; private set; }

        /// <summary>
        /// Create an attribute object that identifies the specified interceptor.
        /// </summary>
        /// <param name="interceptorService">The service of the interceptor.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="interceptorService" /> is <see langword="null" />.
        /// </exception>
        internal InterceptAttribute(Service interceptorService)
        {
            // The string and Type overloads wrap their argument in a service before reaching this
            // check, so it only catches a null Service passed directly.
            if (interceptorService == null)
                throw new ArgumentNullException("interceptorService");

            this.InterceptorService = interceptorService;
        }

        /// <summary>
        /// Create an attribute object that identifies the interceptor registered
        /// against the specified key.
        /// </summary>
        /// <param name="interceptorServiceName">The service
        /// name of the interceptor.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="interceptorServiceName" /> is <see langword="null" />.
        /// </exception>
        internal InterceptAttribute(string interceptorServiceName)
            : this(new KeyedService(interceptorServiceName, typeof(IInterceptor)))
        {
        }

        /// <summary>
        /// Create an attribute object that identifies the specified interceptor type.
        /// </summary>
        /// <param name="interceptorServiceType">Type of the interceptor service.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="interceptorServiceType" /> is <see langword="null" />.
        /// </exception>
        internal InterceptAttribute(Type interceptorServiceType)
            : this(new TypedService(interceptorServiceType))
        {
        }
    }
}
