using System;
using System.Collections.Generic;

namespace Calabash.Common
{
    /// <summary>
    /// Resolves registered services.
    /// </summary>
    public interface IObjectContext
    {
        TService Get<TService>();

        IEnumerable<TService> GetAll<TService>();

        /// <summary>
        /// Returns an array for callers that know the service type only at run time.
        /// </summary>
        object[] GetAll(Type t);

        object[] GetAll();
    }

    /// <summary>
    /// A disposable resolving scope that can open child scopes.
    /// </summary>
    public interface ILifetimeScope : IObjectContext, IDisposable
    {
        /// <summary>
        /// A child scope is disposable on its own, so dispose it when its work ends.
        /// </summary>
        ILifetimeScope BeginLifetimeScope();
    }

    /// <summary>
    /// The root scope.
    /// </summary>
    public interface IObjectContainer : ILifetimeScope
    {
    }
}
