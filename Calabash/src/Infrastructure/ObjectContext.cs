/*
 * Resolves services from an Autofac component context for both the root container and the scopes.
 * The non-generic GetAll overloads cannot call the generic GetAll<TService> directly. Instead, the
 * static constructor finds that method's explicit implementation by its private InternalAttribute
 * marker, and GetAll(Type) closes it over the requested type and invokes it on this instance.
 */
namespace Calabash.Infrastructure
{
    using Autofac;
    using Calabash.Common;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// ObjectContext
    /// </summary>
    internal class ObjectContext : IObjectContext
    {
        private static readonly MethodInfo method;
        private readonly IComponentContext context;

        static ObjectContext()
        {
            // Searches by marker attribute because explicit interface implementations carry
            // qualified names; if no method is found, method stays null and every non-generic
            // GetAll returns an empty array.
            method = typeof(ObjectContext).GetInterfaceMap(typeof(IObjectContext)).TargetMethods
                .Where(p => p.GetCustomAttributes(typeof(InternalAttribute), false).Any())
                .FirstOrDefault();
        }

        protected ObjectContext(IComponentContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// 获得一个服务
        /// </summary>
        /// <typeparam name="TService">服务接口</typeparam>
        /// <returns></returns>
        TService IObjectContext.Get<TService>()
        {
            // Autofac throws when TService has no registration instead of returning null.
            return context.Resolve<TService>();
        }

        [Internal]
        IEnumerable<TService> IObjectContext.GetAll<TService>()
        {
            // Autofac answers a request for IEnumerable<T> with every registration of T, or with
            // an empty sequence when there are none.
            return context.Resolve<IEnumerable<TService>>();
        }

        private object[] GetAll(Type t)
        {
            object[] objects = new object[] { };
            if (method != null)
            {
                IEnumerable all = method.MakeGenericMethod(t).Invoke(this, null) as IEnumerable;
                // OfType<Object> skips null elements while turning the sequence into an array.
                objects = all.OfType<Object>().ToArray();
            }
            return objects;
        }

        object[] IObjectContext.GetAll(Type t)
        {
            return GetAll(t);
        }

        object[] IObjectContext.GetAll()
        {
            // Returns only the components that Autofac resolves under service type Object, not
            // every registration in the container.
            return GetAll(typeof(Object));
        }

        private class InternalAttribute : Attribute
        {

        }
    }
}
