/*
 * Chooses the Autofac lifetime configuration for a registration from a lifetime attribute. Autofac
 * uses different builder types for concrete registrations and for open generic ones, so there are
 * two parallel tables with identical entries. Singleton maps to SingleInstance, Instance to
 * InstancePerDependency and Session to InstancePerLifetimeScope. Lookup uses the attribute's exact
 * runtime type.
 */
using System;
using System.Collections.Generic;
using Calabash.Common;
using Autofac;
using Autofac.Builder;

namespace Calabash.Infrastructure
{
    internal class LifetimeScopeFunHelper
    {
        /// <summary>
        /// Fallback used when no attribute is given or its type has no table entry, making single
        /// instance the default lifetime.
        /// </summary>
        private static Func<IRegistrationBuilder<object, ConcreteReflectionActivatorData, SingleRegistrationStyle>, IRegistrationBuilder<object, ConcreteReflectionActivatorData, SingleRegistrationStyle>> defaultFun = x => x.SingleInstance();
        private static Func<IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>, IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>> defaultFun_generic = x => x.SingleInstance();


        /// <summary>
        /// Table for builders of concrete types; the keys are attribute types, not attribute
        /// instances.
        /// </summary>
        private static Dictionary<Type, Func<IRegistrationBuilder<object, ConcreteReflectionActivatorData, SingleRegistrationStyle>, IRegistrationBuilder<object, ConcreteReflectionActivatorData, SingleRegistrationStyle>>> funcs = new Dictionary<Type, Func<IRegistrationBuilder<object, ConcreteReflectionActivatorData, SingleRegistrationStyle>, IRegistrationBuilder<object, ConcreteReflectionActivatorData, SingleRegistrationStyle>>>()
        {
            { typeof(SingletonAttribute), x => x.SingleInstance() },
            { typeof(InstanceAttribute), x => x.InstancePerDependency() },
            { typeof(SessionAttribute), x => x.InstancePerLifetimeScope() },
        };

        /// <summary>
        /// Same mapping as funcs, typed for builders that register open generic types.
        /// </summary>
        private static Dictionary<Type, Func<IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>, IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>>> funcs_generic = new Dictionary<Type, Func<IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>, IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>>>()
        {
            { typeof(SingletonAttribute), x => x.SingleInstance() },
            { typeof(InstanceAttribute), x => x.InstancePerDependency() },
            { typeof(SessionAttribute), x => x.InstancePerLifetimeScope() },
        };

        internal static Func<IRegistrationBuilder<object, ConcreteReflectionActivatorData, SingleRegistrationStyle>, IRegistrationBuilder<object, ConcreteReflectionActivatorData, SingleRegistrationStyle>> GetFunc<T>(T attribute) where T : LifetimeScopeAttribute
        {
            // A null attribute, or a subclass of SessionAttribute that is not itself a key, falls
            // back to singleton rather than per-scope.
            return (attribute == null) ? defaultFun : (funcs.ContainsKey(attribute.GetType())? funcs[attribute.GetType()]: defaultFun);
        }


        internal static Func<IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>, IRegistrationBuilder<object, ReflectionActivatorData, DynamicRegistrationStyle>> GetFuncForGenericType<T>(T attribute) where T : LifetimeScopeAttribute
        {
            // Same selection as GetFunc, so both kinds of registration follow identical lifetime
            // rules.
            return (attribute == null) ? defaultFun_generic : (funcs_generic.ContainsKey(attribute.GetType()) ? funcs_generic[attribute.GetType()] : defaultFun_generic);
        }

    }
}
