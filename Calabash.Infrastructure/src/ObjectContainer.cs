/*
 * Wraps a built Autofac container, resolving through the inherited ObjectContext and creating
 * child scopes. SetObjectContainer must run before any other member.
 */
using System;
using Autofac;
using Calabash.Common;

namespace Calabash.Infrastructure
{
    internal class ObjectContainer : ObjectContext, IObjectContainer
    {
        private IContainer container;

        internal void SetObjectContainer(IContainer container)
        {
            this.container = container;
            // Resolution in the base class goes to this same root container.
            base.SetComponentContextt(this.container);
        }

        Calabash.Common.ILifetimeScope Calabash.Common.ILifetimeScope.BeginLifetimeScope()
        {
            var scope = this.container.BeginLifetimeScope();
            var result = new LifetimeScope();
            result.SetLifetimeScope(scope);
            return result;
        }

        void IDisposable.Dispose()
        {
            // Disposing the container also disposes the disposable instances it created.
            this.container.Dispose();
        }
    }
}
