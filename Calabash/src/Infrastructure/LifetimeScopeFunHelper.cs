/*
 * Maps a lifetime attribute to the Autofac lifetime applied to a reflection-based registration:
 * SingletonAttribute gives SingleInstance, InstanceAttribute gives InstancePerDependency and
 * SessionAttribute gives InstancePerLifetimeScope. A null attribute, or any type not in the table,
 * falls back to a singleton.
 */
namespace Calabash.Infrastructure
{
    using Autofac.Builder;
    using Calabash.Common;
    using System;
    using System.Collections.Generic;

    internal class LifetimeScopeFunHelper
    {
        /// <summary>
        /// Fallback lifetime, so a component with no lifetime attribute is created once per
        /// container.
        /// </summary>
        static Func<IRegistrationBuilder<Object, ConcreteReflectionActivatorData, SingleRegistrationStyle>,
            IRegistrationBuilder<Object, ConcreteReflectionActivatorData, SingleRegistrationStyle>> defaultFun = x => x.SingleInstance();

        static Dictionary<Type, Func<IRegistrationBuilder<Object, ConcreteReflectionActivatorData, SingleRegistrationStyle>,
            IRegistrationBuilder<Object, ConcreteReflectionActivatorData, SingleRegistrationStyle>>> funcs = new Dictionary<Type, Func<IRegistrationBuilder<Object, ConcreteReflectionActivatorData, SingleRegistrationStyle>, IRegistrationBuilder<Object, ConcreteReflectionActivatorData, SingleRegistrationStyle>>>
        {
            { typeof(SingletonAttribute), x=> x.SingleInstance()},
            { typeof(InstanceAttribute), x => x.InstancePerDependency()},
            { typeof(SessionAttribute), x => x.InstancePerLifetimeScope()}
        };

        internal static Func<IRegistrationBuilder<Object, ConcreteReflectionActivatorData, SingleRegistrationStyle>,IRegistrationBuilder<Object, ConcreteReflectionActivatorData, SingleRegistrationStyle>> GetFunc<T>(T attribute) where T : LifetimeScopeAttribute
        {
            if (attribute == null)
            {
                return defaultFun;
            }

            // Looks up the runtime type exactly, so a subclass of one of the three attributes is
            // not found in the table and receives the singleton default.
            Type t = attribute.GetType();
            if (!funcs.ContainsKey(t))
            {
                return defaultFun;
            }

            return funcs[t];
        }
    }
}
