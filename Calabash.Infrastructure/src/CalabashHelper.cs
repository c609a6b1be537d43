using Autofac;
using Autofac.Extensions.DependencyInjection;
using Calabash.Common;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace Calabash.Infrastructure
{
    /// <summary>
    /// Builds the Calabash container around a host's service collection and hands it back as the
    /// host's service provider; AppContext then resolves from this same container.
    /// </summary>
    public static class CalabashHelper
    {
        public static IObjectContainer GetObjectContainer(IServiceCollection services)
        {
            var containerBuilder = new ContainerBuilder();
            containerBuilder.Populate(services);
            containerBuilder.RegisterModule(new CalabashModule());
            var container = containerBuilder.Build();
            // ObjectContainer is resolved from the container just built, where CalabashModule
            // registers it as a singleton.
            var objectContainer = container.Resolve<ObjectContainer>();
            objectContainer.SetObjectContainer(container);
            // The container is set before AppContext.Use, so the shared instance is complete when
            // published.
            AppContext.Use(objectContainer);
            return objectContainer;
        }

        public static IServiceProvider GetServiceProvider(IObjectContainer objectContainer)
        {
            // Wraps the lifetime scope held by the container, so the host resolves from the same
            // registrations.
            return new AutofacServiceProvider(objectContainer.Get<Autofac.ILifetimeScope>());
        }
    }
}
