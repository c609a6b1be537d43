/*
 * Resolves services from an Autofac component context that subclasses supply through
 * SetComponentContextt. The non-generic GetAll overloads reach the generic GetAll<TService>
 * through reflection. The static constructor finds the implementing method marked with the private
 * InternalAttribute, and GetAll closes that method over the requested type and invokes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calabash.Common;
using System.Reflection;

namespace Calabash.Infrastructure
{
    internal class ObjectContext : IObjectContext
    {
        private IComponentContext context;

        protected void SetComponentContextt(IComponentContext context)
        {
            this.context = context;
        }

        TService IObjectContext.Get<TService>()
        {
            return context.Resolve<TService>();
        }

        [InternalAttribute]
        IEnumerable<TService> IObjectContext.GetAll<TService>()
        {
            var type = typeof(TService);
            // Autofac returns every registration of TService here, or an empty sequence when there
            // are none.
            return context.Resolve<IEnumerable<TService>>();
        }

        private static MethodInfo method = null;

        static ObjectContext()
        {
            // Finds the implementing method, not the interface method, by its marker attribute; if
            // none is marked, method stays null and every GetAll(Type) returns an empty array.
            method = typeof(ObjectContext).GetInterfaceMap(typeof(IObjectContext)).TargetMethods.Where(p => p.GetCustomAttributes(typeof(InternalAttribute), false).Any()).FirstOrDefault();
        }

        private class InternalAttribute : Attribute
        {
        }

        private object[] GetAll(Type t)
        {
            object[] result = new object[] { };

            if (method != null)
            {
                var service = method.MakeGenericMethod(new[] { t }).Invoke(this, null) as IEnumerable;
                // Copies the resolved sequence into an object array so callers get all instances
                // without knowing the element type.
                result = service.OfType<object>().ToArray();
            }

            return result;
        }

        object[] IObjectContext.GetAll(Type t)
        {
            return GetAll(t);
        }

        object[] IObjectContext.GetAll()
        {
            // Returns only the components registered as object itself, not every component in the
            // container.
            return GetAll(typeof(object));
        }

    }
}
