/*
 * Wraps an Autofac lifetime scope behind the Calabash ILifetimeScope; SetLifetimeScope must run
 * before use, and it also hands the scope to ObjectContext.
 */
using System;

using Autofac;

using Calabash.Common;

namespace Calabash.Infrastructure
{
    class LifetimeScope : ObjectContext, Calabash.Common.ILifetimeScope
    {
        Autofac.ILifetimeScope lifetimeScope;

        internal void SetLifetimeScope(Autofac.ILifetimeScope lifetimeScope)
        {
            this.lifetimeScope = lifetimeScope;
            this.SetComponentContextt(lifetimeScope);
        }

        Calabash.Common.ILifetimeScope Calabash.Common.ILifetimeScope.BeginLifetimeScope()
        {
            // A child Autofac scope, wrapped in a new LifetimeScope.
            var scope = this.lifetimeScope.BeginLifetimeScope();
            var result = new LifetimeScope();
            result.SetLifetimeScope(scope);
            return result;
        }

        /// <summary>
        /// Disposing ends the wrapped Autofac scope.
        /// </summary>
        void IDisposable.Dispose() => this.lifetimeScope.Dispose();
    }
}
