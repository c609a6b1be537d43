/*
 * Root Calabash container over an Autofac IContainer. Resolution is inherited from ObjectContext,
 * BeginLifetimeScope returns child scopes wrapped as LifetimeScope, and disposing the container
 * disposes the Autofac container along with the instances it tracks.
 */
using Autofac;
using Autofac.Features.ResolveAnything;
using Calabash.Common;
using System;

namespace Calabash.Infrastructure
{
    /// <summary>
    /// Calabash Container
    /// </summary>
    internal class ObjectContainer : ObjectContext, IObjectContainer
    {
        /// <summary>
        /// Internal rather than private, so other code in this assembly can reach the underlying
        /// Autofac container.
        /// </summary>
        internal readonly IContainer container;

        internal ObjectContainer(IContainer container)
            : base(container)
        {
            this.container = container;
        }

        /// <summary>
        /// BeginLifetimeScope
        /// </summary>
        /// <returns></returns>
        Calabash.Common.ILifetimeScope Calabash.Common.ILifetimeScope.BeginLifetimeScope()
        {
            var lifetimeScope = container.BeginLifetimeScope();
            return new LifetimeScope(lifetimeScope);
        }

        void IDisposable.Dispose()
        {
            container.Dispose();
        }
    }
}
