/*
 * Dispatches published events to handler objects held in the application container. On first use,
 * the Handlers property builds a map from event type to an ordered list of handler items. It does
 * this under a lock, by scanning every container object for closed IEventHandler<> interfaces.
 * Publish looks up the message's runtime type in that map and invokes each item's interface method
 * in ascending order value. The lookup matches the exact type, so a message of a derived event
 * type does not reach handlers registered for its base type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calabash.Common;

namespace Calabash.Infrastructure
{
     [Inject]
	internal class EventBusImp : IEventBus
	{
		private Dictionary<Type, List<Item>> handlers = null;

		private Dictionary<Type, List<Item>> Handlers
		{
			get
			{
				// Double check: the lock is taken only while the map is still unbuilt, and the
				// inner test stops a second waiting thread from rebuilding it.
				if (handlers == null)
				{
					lock (lockThis)
					{
						if (handlers == null)
						{
							handlers = GetHandlers();
						}
					}
				}

				return handlers;
			}
		}

		private static object lockThis = new object();


		private Dictionary<Type, List<Item>> GetHandlers()
		{
			// Produces one row per pair of object and closed IEventHandler<E>, so an object
			// handling A and B yields two rows; the interface map pairs interface methods with the
			// concrete type's implementing methods.
			var list = AppContext.Instance.GetAll<object>()
				.Select(p => new { Object = p, Type = p.GetType(), Interfaces = p.GetType().GetInterfaces().Where(x => x.IsGenericType && x.GetGenericTypeDefinition() == handlerType) })
				.Where(p => p.Interfaces.Any())
				.SelectMany(p => p.Interfaces.Select(x => new { EventType = x.GetGenericArguments().First(), HandlerType = x, InterfaceMap = p.Type.GetInterfaceMap(x), Object = p.Object, p.Type })).ToList();

			Dictionary<Type, List<Item>> result = new Dictionary<Type, List<Item>>();

			Type eventBaseType = typeof(IEvent);

			list.GroupBy(p => p.EventType).ToList().ForEach(p => {

				var key = p.Key;
				var t = handlerType.MakeGenericType(new[] { key });

				if (eventBaseType.IsAssignableFrom(key) && !result.ContainsKey(key))
				{
					List<Item> items = new List<Item>();
					p.ToList().ForEach(x => {

						// The order attribute is read from the implementing method, not the class;
						// a handler without it gets uint.MaxValue and so runs after all ordered
						// ones.
						var order = x.InterfaceMap.TargetMethods.First().GetCustomAttributes(typeof(HanlderOrderAttribute), false).OfType<HanlderOrderAttribute>().FirstOrDefault();

						items.Add(new Item()
						{
							handlerObj = x.Object,
							handlerMethod = x.InterfaceMap.InterfaceMethods.First(),
							order = order == null ? uint.MaxValue : order.Order
						});
					});

					result.Add(key, items);
				}
			});

			// OrderBy is stable, so orders 2, none and 1 run as 1, 2, MaxValue, and equal orders
			// keep container enumeration order.
			return result.ToDictionary(p => p.Key, p => p.Value.OrderBy(x => x.order).ToList());
		}

		#region IEventBus Members

		void IEventBus.Publish<T>(T message)
		{
			if (message == null) return;

			// Keys come from the runtime type, not T, so a message passed as IEvent still finds
			// handlers for its concrete class.
			var eventType = message.GetType();

			if (Handlers.ContainsKey(eventType))
			{
				var handlers = Handlers[eventType];
				// Reflection wraps a handler's exception in TargetInvocationException, and it
				// stops the remaining handlers from running.
				handlers.ForEach(p => p.handlerMethod.Invoke(p.handlerObj, new object[] { message }));
			}
		}
		#endregion

		private static Type handlerType = typeof(IEventHandler<>);

		private class Item
		{
			internal object handlerObj { get; set; }
			internal MethodInfo handlerMethod { get; set; }

			internal uint order { get; set; }

		}
	}
}
