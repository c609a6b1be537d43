/*
 * Maps message classes to integer type codes and back, for packet headers. The static constructor
 * scans the assemblies loaded at that moment for non-abstract types that implement
 * IMessageTypeCodeService. It creates each one through its parameterless constructor and flattens
 * their Items into MapList. The two lookup dictionaries are built lazily from MapList on first
 * use, under a shared lock. PacketHelper calls GetTypeCode when it builds a packet and GetType
 * when it decodes one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Calabash.Protocol.Serializer
{
    internal static class MessageTypeHelper
    {
        /// <summary>
        /// The initializer value is replaced by the static constructor, which assigns the list
        /// built from the scanned services.
        /// </summary>
        static List<MessageTypeMapItem> MapList = new List<MessageTypeMapItem>();
        static object lockThis = new object();
        /// <summary>
        /// Stays null until type_code_map is first read, then holds the dictionary built from
        /// MapList.
        /// </summary>
        static Dictionary<Type, int> _type_code_map = null;
        static Dictionary<int, Type> _code_type_map = null;
        private static Dictionary<Type, int> type_code_map
        {
            get
            {
                if (_type_code_map == null)
                {
                    lock (lockThis)
                    {
                        if (_type_code_map == null)
                        {
                            // Grouping by type keeps the code of the first item in MapList order,
                            // so if type A appears with codes 5 and then 7, A maps to 5.
                            _type_code_map = MapList.GroupBy(p => p.messageType).ToDictionary(p => p.Key, p => p.First().messageTypeCode);
                        }
                    }
                }
                return _type_code_map;
            }
        }

        private static Dictionary<int, Type> code_type_map
        {
            get
            {
                if (_code_type_map == null)
                {
                    lock (lockThis)
                    {
                        if (_code_type_map == null)
                        {
                            // Duplicate codes resolve the same way: the first type listed for a
                            // code wins.
                            _code_type_map = MapList.GroupBy(p => p.messageTypeCode).ToDictionary(p => p.Key, p => p.First().messageType);
                        }
                    }
                }
                return _code_type_map;
            }
        }



        /// <summary>
        /// The lookup uses the runtime type of the message, not T, so a subclass needs its own map
        /// entry; unmapped types get 0.
        /// </summary>
        internal static int GetTypeCode<T>(this T message) where T : IMessage
        {
            if (message == null)
                throw new Exception("参数不能为空");
            var type = message.GetType();
            if (!type_code_map.ContainsKey(type))
                return 0;
            return type_code_map[type];
        }


        /// <summary>
        /// Returns null for a code that no service registered.
        /// </summary>
        internal static Type GetType(int type)
        {
            if (!code_type_map.ContainsKey(type))
                return null;
            return code_type_map[type];
        }

        static MessageTypeHelper()
        {
            var type = typeof(IMessageTypeCodeService);
            // A service type qualifies if any interface it implements is IMessageTypeCodeService
            // or derives from it; types without a parameterless constructor yield null and are
            // dropped by OfType.
            MapList = AppDomain.CurrentDomain.GetAssemblies().SelectMany(p => p.GetTypes())
                .Where(p => !p.IsAbstract)
                .Where(p => p.GetInterfaces().Any(x => type.IsAssignableFrom(x))).ToList().Distinct().Select(p => CreateInstance(p)).OfType<IMessageTypeCodeService>().SelectMany(p => p.Items).ToList();
        }

        private static object CreateInstance(Type t)
        {
            var ctor = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(p => p.GetParameters().Count() == 0).FirstOrDefault();
            if (ctor == null)
                return null;
            // Passing true for nonPublic lets Activator use a non-public parameterless
            // constructor.
            return Activator.CreateInstance(t, !ctor.IsPublic);
        }
    }



    internal interface IMessageTypeCodeService
    {
        IEnumerable<MessageTypeMapItem> Items { get; }
    }
}
