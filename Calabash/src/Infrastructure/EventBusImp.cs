/*
 * Dispatches each published event to every container object that implements IEventHandler<> for
 * exactly the event's runtime type, running the handlers in ascending order. On first use, the
 * handler table is built by scanning every object returned by AppContext.Instance.GetAll<Object>()
 * through reflection. A double-checked lock makes that scan happen once per instance. Handlers
 * without a HanlderOrderAttribute get UInt32.MaxValue and so run after all ordered ones.
 */
namespace Calabash.Infrastructure
{
    using Calabash.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// EventBus 实现
    /// </summary>
    [Inject]
    internal class EventBusImp : IEventBus
    {
        /// <summary>
        /// Static, so every EventBusImp instance serialises its first table build on the same lock.
        /// </summary>
        static object lockThis = new object();

        /// <summary>
        /// Open generic definition that each interface of a scanned object is compared against to
        /// find closed handler interfaces.
        /// </summary>
        static Type handlerType = typeof(IEventHandler<>);

        class Item
        {
            internal object handlerObj;
            internal MethodInfo handlerMethod;
            internal uint order;
        }

        private Dictionary<Type, List<Item>> handlers;

        private Dictionary<Type, List<Item>> Handlers
        {
            get
            {
                if (handlers == null)
                {
                    lock (lockThis)
                    {
                        // Second check under the lock, so a thread that waited while another built
                        // the table reuses it instead of scanning again.
                        if (handlers == null)
                        {
                            handlers = GetHandlers();
                        }
                    }
                }

                return handlers;
            }
        }

        private Dictionary<Type, List<Item>> GetHandlers()
        {
            // Produces one entry per closed handler interface, so an object that handles two event
            // types appears under both keys.
            var t = AppContext.Instance.GetAll<Object>()
                .Select(p => new
                {
                    Object = p,
                    ObjectType = p.GetType(),
                    Interfaces = p.GetType().GetInterfaces().Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == handlerType)
                })
                .Where(p => p.Interfaces.Any())
                .SelectMany(p => p.Interfaces.Select(x =>
                      new
                      {
                          EventType = x.GetGenericArguments().First(),
                          OInterface = x,
                          InterfaceMap = p.ObjectType.GetInterfaceMap(x),
                          p.Object,
                          p.ObjectType
                      })
                 )
                .ToList();
            Dictionary<Type, List<Item>> result = new Dictionary<Type, List<Item>>();

            Type eventBaseType = typeof(IEvent);

            t.GroupBy(p => p.EventType)
                .ToList()
                .ForEach(p =>
                {
                    Type eType = p.Key;

                    Type interfaceType = handlerType.MakeGenericType(eType);
                    // Event types that do not implement IEvent are dropped here, so their handlers
                    // are never called.
                    if (eventBaseType.IsAssignableFrom(eType) && !result.ContainsKey(eType))
                    {
                        List<Item> items = new List<Item>();
                        p.ToList().ForEach(x =>
                        {
                            // Reads the order attribute from the implementing class's method, not
                            // from the interface method.
                            var order = (x.InterfaceMap.TargetMethods.First()
                                .GetCustomAttributes(typeof(HanlderOrderAttribute), false) as object[])
                             .OfType<HanlderOrderAttribute>()
                             .FirstOrDefault();

                            items.Add(new Item { handlerObj = x.Object, handlerMethod = x.InterfaceMap.InterfaceMethods.First(), order = order == null ? UInt32.MaxValue : order.Order });
                        });
                        result.Add(eType, items);
                    }
                });

            // OrderBy is stable, so handlers with equal order keep discovery order; for example,
            // orders 2, none and 1 run as 1, 2, MaxValue.
            return result.ToDictionary(p => p.Key, p => p.Value.OrderBy(x => x.order).ToList());
        }

        void IEventBus.Publish<T>(T message)
        {
            if (message == null)
            {
                return;
            }

            // Uses the runtime type rather than T, and the lookup is exact, so a derived event
            // reaches only handlers declared for that derived type.
            Type type = message.GetType();
            if (Handlers.ContainsKey(type))
            {
                // Reading the field directly is valid because the Handlers getter on the line
                // above has already filled it.
                List<Item> items = handlers[type];
                // Reflection wraps a handler's exception in TargetInvocationException, and ForEach
                // stops there, so later handlers are skipped.
                items.ForEach(p => p.handlerMethod.Invoke(p.handlerObj, new Object[] { message }));
            }
        }
    }
}
