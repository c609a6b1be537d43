/*
 * Process-wide access point to the object container: the first read of Instance builds an Autofac
 * container from CalabashModule and wraps it, unless Use has already installed a container built
 * elsewhere. Every resolve, lifetime-scope and dispose call made through the interfaces is
 * forwarded to the wrapped container field, so that field must be set before any of them runs.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Calabash.Common;

namespace Calabash.Infrastructure
{
    internal class AppContext : IObjectContainer
    {
        private static AppContext current;
        private static Object lockThis = new Object();

        internal static IObjectContext Instance
        {
            get
            {
                // Double-checked locking: the outer test avoids taking the lock once an instance
                // exists, and the inner test stops a second thread that was waiting on the lock
                // from building another container.
                if (current == null)
                {
                    lock (lockThis)
                    {
                        if (current == null)
                        {
                            current = new AppContext
                            {
                                container = AppContext.Configure()
                            };
                        }
                    }
                }
                return current;
            }
        }

        Common.ILifetimeScope Common.ILifetimeScope.BeginLifetimeScope()
        {
            return this.container.BeginLifetimeScope();
        }

        void IDisposable.Dispose()
        {
            this.container.Dispose();
        }
        
        TService IObjectContext.Get<TService>()
        {
            return this.container.Get<TService>();
        }

        IEnumerable<TService> IObjectContext.GetAll<TService>()
        {
            return this.container.GetAll<TService>();
        }

        object[] IObjectContext.GetAll(Type t)
        {
            return this.container.GetAll(t);
        }

        object[] IObjectContext.GetAll()
        {
            return this.container.GetAll();
        }

        private IObjectContainer container;

        /// <summary>
        /// Order matters: the container must be built before ObjectContainer can be resolved from
        /// it, and the resolved wrapper only receives the built container afterwards through
        /// SetObjectContainer.
        /// </summary>
        private static IObjectContainer Configure()
        {
            var containerBuilder = new ContainerBuilder();
            containerBuilder.RegisterModule(new CalabashModule());
            var container = containerBuilder.Build();
            var objectContainer = container.Resolve<ObjectContainer>();
            objectContainer.SetObjectContainer(container);
            return objectContainer;
        }

        /// <summary>
        /// Makes Instance resolve from a container built elsewhere (CalabashHelper).
        /// </summary>
        internal static void Use(IObjectContainer container)
        {
            // Replaces the current instance outright without taking the lock; if called before the
            // first Instance read, Configure never runs.
            current = new AppContext { container = container };
        }
    }
}
