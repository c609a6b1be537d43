/*
 * Wraps an Autofac lifetime scope so it acts as a Calabash scope. Resolution comes from the
 * ObjectContext base over the same scope, each nested scope is wrapped in a new LifetimeScope, and
 * disposing the wrapper disposes the Autofac scope along with the instances it tracks.
 */
namespace Calabash.Infrastructure
{
    using Autofac;
    using Calabash.Common;
    using System;

    /// <summary>
    /// LifetimeScope
    /// </summary>
    internal class LifetimeScope : ObjectContext, Calabash.Common.ILifetimeScope
    {
        private readonly Autofac.ILifetimeScope lifetimeScope;

        internal LifetimeScope(Autofac.ILifetimeScope lifetimeScope)
            : base(lifetimeScope)
        {
            this.lifetimeScope = lifetimeScope;
        }

        /// <summary>
        /// BeginLifetimeScope
        /// </summary>
        /// <returns></returns>
        Calabash.Common.ILifetimeScope Calabash.Common.ILifetimeScope.BeginLifetimeScope()
        {
            Autofac.ILifetimeScope autofacLifetimeScope = lifetimeScope.BeginLifetimeScope();
            return new LifetimeScope(autofacLifetimeScope);
        }

        void IDisposable.Dispose()
        {
            lifetimeScope.Dispose();
        }

    }
}
