/*
 * Registers classes marked with InjectAttribute into an Autofac container, adds attribute-driven
 * method interception, and fills injected members after activation. A static constructor scans
 * every loaded assembly once and stores the matches in TypeList, which Load reads. Load works out
 * which attribute types have an IInterceptor<T> implementation among those classes. It registers
 * one Interceptor<T> adapter per such attribute, then proxies each class whose methods carry one
 * of those attributes. AttachToComponentRegistration then hooks Activated on each registration so
 * that [Inject] properties and fields are resolved once the instance exists.
 */
using Autofac;
using Autofac.Core;
using Autofac.Extras.DynamicProxy;
using Castle.DynamicProxy;
using Calabash.Common;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace Calabash.Infrastructure
{
    class CalabashModule : Autofac.Module
    {
        /// <summary>
        /// Filled by the static constructor before any module instance exists, so every Load call
        /// reads the same list.
        /// </summary>
        static List<Item> TypeList = new List<Item>();

        /// <summary>
        /// Open generic definitions: the first is matched against a class's interfaces, the second
        /// is closed over each attribute type that is found.
        /// </summary>
        static Type interceptorInterfaceType = typeof(IInterceptor<>);
        static Type interceptorType = typeof(Interceptor<>);

        static CalabashModule()
        {


            // The attribute must be declared on the class itself (inherit is false); scope stays
            // null when the class has no LifetimeScopeAttribute.
            TypeList = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(p => GetLoadableTypes(p))
                .Where(p => p.IsClass && !p.IsAbstract)
                .Select(p => new
                {
                    Type = p,
                    Inject = p.GetCustomAttributes(typeof(InjectAttribute), false).FirstOrDefault() as InjectAttribute
                })
                .Where(p => p.Inject != null)
                .Select(p => new Item()
                {
                    type = p.Type,
                    scope = p.Type.GetCustomAttributes(typeof(LifetimeScopeAttribute), false).FirstOrDefault() as LifetimeScopeAttribute
                }).ToList();

            // ObjectContainer joins the scan results with a singleton lifetime.
            TypeList.Add(new Item { type = typeof(ObjectContainer), scope = new SingletonAttribute() });
        }

        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // On a partial load failure, the types that did load are kept and the null slots
                // are dropped, so one bad assembly does not stop the scan.
                return e.Types.Where(t => t != null);
            }
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Yields each distinct attribute type T for which some scanned class implements
            // IInterceptor<T>; for example, two classes both implementing
            // IInterceptor<LogAttribute> give one LogAttribute entry.
            var interceptorAttributes = TypeList
                .Select(p => new { p.type, Interfaces = p.type.GetInterfaces().Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == interceptorInterfaceType) })
                .Where(p => p.Interfaces.Any())
                .SelectMany(p =>
            p.Interfaces.Select(x => new
            {
                AttributeType = x.GetGenericArguments().First(),
                Interceptor = x,
                InterfaceMap = p.type.GetInterfaceMap(x),
                InterfaceType = p.type
            }))
                .GroupBy(p => p.AttributeType)
                .Select(p => p.Key).ToList();


            // Pairs each attribute type with its closed adapter, e.g. LogAttribute with
            // Interceptor<LogAttribute>.
            var interceptorAdapters = interceptorAttributes.Select(p => new
            {
                type = interceptorType.MakeGenericType(p),
                attribute = p
            }).ToList();


            // Collects the attribute types on each class's instance methods, inherited ones
            // included, and keeps only those that have an interceptor; Intersect also removes
            // duplicates, so [Log] on three methods yields one (class, LogAttribute) pair.
            var classAttributePairs = TypeList
                .Select(p => new
                {
                    type = p.type,
                    Attributes = p.type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .SelectMany(x => x.GetCustomAttributes(true).Select(t => t.GetType()))
                })
                 .Where(p => p.Attributes.Any())
                     .Select(p => new
                     {
                         type = p.type,
                         Attributes = p.Attributes.Intersect(interceptorAttributes)
                     })
                     .Where(p => p.Attributes.Any())
                     .SelectMany(p =>
                     p.Attributes.Select(x => new
                     {
                         Type = p.type,
                         Attribute = x
                     })).ToList();


            // Maps each class to the adapters that must wrap it, e.g. Foo with [Log] and [Audit]
            // methods maps to Interceptor<LogAttribute> and Interceptor<AuditAttribute>.
            Dictionary<Type, Type[]> interceptorTypeMap = interceptorAdapters
             .Join(classAttributePairs, r1 => r1.attribute, r2 => r2.Attribute, (r1, r2) => new { Type = r2.Type, Interceptor = r1.type })
             .GroupBy(p => p.Type)
             .ToDictionary(p => p.Key, p => p.Select(x => x.Interceptor).ToArray());




            //  Interceptor

            interceptorAdapters.ForEach(p =>
            {
                // As single instances, each adapter is created once; registering it under its own
                // type lets InterceptedBy find it by that type.
                builder.RegisterType(p.type)
                    .AsImplementedInterfaces().As(p.type)
                    .As(typeof(object)).SingleInstance();
            });

            //  Regular

            TypeList.ForEach(p =>
            {
                // Open generic types get only their interfaces and their lifetime; they are never
                // proxied or exposed as object.
                if (p.type.IsGenericType && p.type.IsGenericTypeDefinition)
                {
                    var applyGenericLifetime = LifetimeScopeFunHelper.GetFuncForGenericType<LifetimeScopeAttribute>(p.scope);
                    var reg = builder.RegisterGeneric(p.type).AsImplementedInterfaces();

                    applyGenericLifetime(reg);
                }
                else
                {
                    var applyLifetime = LifetimeScopeFunHelper.GetFunc<LifetimeScopeAttribute>(p.scope);

                    // Interception is enabled only for classes found in the map; class proxies
                    // reach only virtual members, and the adapter checks each call for its
                    // attribute.
                    if (interceptorTypeMap.ContainsKey(p.type))
                    {
                        var adapterTypes = interceptorTypeMap[p.type];

                        var reg = builder.RegisterType(p.type)
                                .EnableClassInterceptors()
                                .InterceptedBy(adapterTypes)
                                .AsImplementedInterfaces().As(p.type)
                                .As(typeof(object));

                        applyLifetime(reg);
                    }
                    else
                    {
                        var reg = builder.RegisterType(p.type)
                                .AsImplementedInterfaces().As(p.type)
                                .As(typeof(object));
                        applyLifetime(reg);
                    }
                }
            });

            base.Load(builder);
        }

        /// <summary>
        /// Autofac calls this for each registration in the container, so every component gets its
        /// members filled, including components that this module did not register.
        /// </summary>
        protected override void AttachToComponentRegistration(IComponentRegistry componentRegistry, IComponentRegistration registration)
        {
            var type = registration.Activator.LimitType;
            var injectors = BuildInjectors(type).ToArray();

            // A type with nothing to inject gets no Activated handler.
            if (!injectors.Any()) return;

            // Activated fires after construction, so injected members are still unset inside the
            // constructor.
            registration.Activated += (s, e) =>
            {
                foreach (var injector in injectors)
                {
                    injector(e.Context, e.Instance);
                }
            };
            base.AttachToComponentRegistration(componentRegistry, registration);
        }

        IEnumerable<Action<IComponentContext, object>> BuildInjectors(Type componentType)
        {
            // Keeps non-indexed properties marked [Inject] that have a setter: a get-only property
            // has one accessor that returns its type, so it is dropped, while a get/set pair (two
            // accessors) or a lone setter (returns void) is kept.
            var propertiesToInject = componentType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.SetProperty | BindingFlags.Instance)
                .Select(p => new { PropertyInfo = p, p.PropertyType, IndexParameters = p.GetIndexParameters(), Accessors = p.GetAccessors(true) })
                .Where(x => x.PropertyInfo.GetCustomAttributes(typeof(InjectAttribute), true).Any())
                .Where(x => x.IndexParameters.Count() == 0)
                .Where(x => x.Accessors.Length != 1 || x.Accessors[0].ReturnType == typeof(void));

            // Fields marked [Inject] of any visibility are injected; the attribute may be
            // inherited.
            var fieldsToInject = componentType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(p => p.GetCustomAttributes(typeof(InjectAttribute), true).Any());



            var result = new List<Action<IComponentContext, object>>();

            foreach (var info in propertiesToInject)
            {
                // Each lambda captures its own member, so each injector sets the property it was
                // built for.
                var local = info.PropertyInfo;
                result.Add((ctx, instance) =>
                {
                    // The value is resolved from the context of every activation, so the
                    // dependency's own lifetime applies.
                    var dependency = ctx.Resolve(local.PropertyType);

                    local.SetValue(instance, dependency, null);
                });
            }

            foreach (var info in fieldsToInject)
            {
                var local = info;
                result.Add((ctx, instance) =>
                {
                    // Resolved from the activating context, so the field gets the dependency's own
                    // lifetime.
                    var dependency = ctx.Resolve(local.FieldType);

                    local.SetValue(instance, dependency);
                });
            }

            return result;
        }


        /// <summary>
        /// A scanned class and its lifetime attribute, which may be null.
        /// </summary>
        class Item
        {
            internal Type type;
            internal LifetimeScopeAttribute scope;
        }
    }


    /// <summary>
    /// Adapts a Calabash IInterceptor&lt;T&gt; to Castle: on each proxied call it runs the Calabash
    /// interceptor only for methods marked with T. On every other call it lets the call through
    /// unchanged.
    /// </summary>
    class Interceptor<TAtrribute> : IInterceptor where TAtrribute : Attribute
    {
        private Calabash.Common.IInterceptor<TAtrribute> interceptor;
        private Type attributeType = typeof(TAtrribute);

        public Interceptor(Calabash.Common.IInterceptor<TAtrribute> interceptor)
        {
            this.interceptor = interceptor;
        }
        void IInterceptor.Intercept(Castle.DynamicProxy.IInvocation invocation)
        {
            // A proxied class may carry several adapters, so each one handles only the methods
            // marked with its own attribute.
            if (invocation.Method.GetCustomAttributes(attributeType, true).Any())
            {
                // The target method runs only if the Calabash interceptor calls Proceed on the
                // wrapper.
                interceptor.Intercept(new Invocation(invocation));
            }
            else
            {
                invocation.Proceed();
            }
          

        }
    }


    /// <summary>
    /// Exposes the Castle invocation through the Calabash interface by forwarding every member.
    /// </summary>
    class Invocation : Calabash.Common.IInvocation
    {
        private readonly Castle.DynamicProxy.IInvocation invocation;

        internal Invocation(Castle.DynamicProxy.IInvocation invocation)
        {
            this.invocation = invocation;
        }

        object[] Calabash.Common.IInvocation.Arguments => invocation.Arguments;

        Type[] Calabash.Common.IInvocation.GenericArguments => invocation.GenericArguments;

        object Calabash.Common.IInvocation.InvocationTarget => invocation.InvocationTarget;

        MethodInfo Calabash.Common.IInvocation.Method => invocation.Method;

        MethodInfo Calabash.Common.IInvocation.MethodInvocationTarget => invocation.MethodInvocationTarget;

        object Calabash.Common.IInvocation.Proxy => invocation.Proxy;

        /// <summary>
        /// Writes go straight to the Castle invocation, so an interceptor can replace the value the
        /// caller receives.
        /// </summary>
        object Calabash.Common.IInvocation.ReturnValue { get => invocation.ReturnValue; set => invocation.ReturnValue = value; }
        Type Calabash.Common.IInvocation.TargetType => invocation.TargetType;

        object Calabash.Common.IInvocation.GetArgumentValue(int index) => invocation.GetArgumentValue(index);
        MethodInfo Calabash.Common.IInvocation.GetConcreteMethod() => invocation.GetConcreteMethod();
        MethodInfo Calabash.Common.IInvocation.GetConcreteMethodInvocationTarget() => invocation.GetConcreteMethodInvocationTarget();
        void Calabash.Common.IInvocation.Proceed() => invocation.Proceed();
        void Calabash.Common.IInvocation.SetArgumentValue(int index, object value) => invocation.SetArgumentValue(index, value);
    }

}
