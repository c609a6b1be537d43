// Stands in for the part of the Autofac.Extras.DynamicProxy package (not served) that
// Calabash.Infrastructure's CalabashModule calls: EnableClassInterceptors and InterceptedBy, built on Castle.Core.
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Builder;
using Autofac.Core;
using Castle.DynamicProxy;

namespace Autofac.Extras.DynamicProxy
{
    internal static class RegistrationExtensions
    {
        /// <summary>
        /// Metadata key under which InterceptedBy stores the interceptor services.
        /// </summary>
        private const string InterceptorsPropertyName = "Autofac.Extras.DynamicProxy.RegistrationExtensions.InterceptorsPropertyName";

        /// <summary>
        /// One shared generator, so a proxy type built for a class is cached and reused.
        /// </summary>
        private static readonly ProxyGenerator ProxyGenerator = new ProxyGenerator();

        /// <summary>
        /// Replaces the implementation type by a class proxy whose first constructor argument is
        /// the array of interceptors named with InterceptedBy.
        /// </summary>
        internal static IRegistrationBuilder<TLimit, TActivatorData, TStyle> EnableClassInterceptors<TLimit, TActivatorData, TStyle>(this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration)
            where TActivatorData : ConcreteReflectionActivatorData
        {
            // The proxy type is built once at registration with no extra interfaces; its
            // constructors take the interceptor array before the class's own arguments.
            registration.ActivatorData.ImplementationType = ProxyGenerator.ProxyBuilder.CreateClassProxyType(registration.ActivatorData.ImplementationType, new Type[0], ProxyGenerationOptions.Default);
            registration.OnPreparing(e =>
            {
                object services;
                // A registration without InterceptedBy still gets an empty array as the proxy's
                // first argument.
                e.Component.Metadata.TryGetValue(InterceptorsPropertyName, out services);
                var interceptors = ((services as IEnumerable<Service>) ?? Enumerable.Empty<Service>())
                    .Select(s => e.Context.ResolveService(s)).Cast<IInterceptor>().ToArray();
                // Placed ahead of any parameters the caller passed.
                e.Parameters = new Parameter[] { new PositionalParameter(0, interceptors) }.Concat(e.Parameters).ToArray();
            });
            return registration;
        }

        internal static IRegistrationBuilder<TLimit, TActivatorData, TStyle> InterceptedBy<TLimit, TActivatorData, TStyle>(this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration, params Type[] interceptorServiceTypes)
        {
            // Assigns rather than appends, so a second InterceptedBy call replaces the first list.
            registration.RegistrationData.Metadata[InterceptorsPropertyName] = interceptorServiceTypes.Select(t => (Service)new TypedService(t)).ToArray();
            return registration;
        }
    }
}
