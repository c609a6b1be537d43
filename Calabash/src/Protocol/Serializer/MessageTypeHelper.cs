/*
 * Maps wire type codes to message types and back, for packet encoding and decoding. On first use,
 * the static constructor scans the assemblies loaded at that moment for concrete
 * IMessageTypeCodeService implementations and concatenates their Items into MapList. Each
 * dictionary is then built lazily from MapList under the shared lockThis.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Protocol.Serializer
{
    internal static class MessageTypeHelper
    {
        #region 准备工作
        static List<MessageTypeMapItem> MapList = new List<MessageTypeMapItem>();
        static MessageTypeHelper()
        {
            Type type = typeof(IMessageTypeCodeService);
            // A type matches when any interface it implements is IMessageTypeCodeService or
            // derives from it. Abstract types, interfaces among them, are skipped.
            var list = AppDomain.CurrentDomain.GetAssemblies().SelectMany(p => p.GetTypes()).Where(p => p.IsAbstract == false).Where(p => p.GetInterfaces().Any(x => type.IsAssignableFrom(x))).ToList();

            // Types without a parameterless constructor come back null from CreateInstance, and
            // OfType drops them.
            MapList = list.Distinct()
                   .Select(p => CreateInstance(p))
                   .OfType<IMessageTypeCodeService>()
                   .SelectMany(p => p.Items).ToList();
        }
        static object CreateInstance(Type t)
        {

            var constructor = t.GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
              .Where(p => p.GetParameters().Count() == 0)
              .FirstOrDefault();
            if (constructor == null)
            {
                return null;
            }
            // Passes nonPublic as true only when the found parameterless constructor is not
            // public.
            return Activator.CreateInstance(t, !constructor.IsPublic);
        }
        static object lockThis = new object();
        static Dictionary<Type, int> _type_code_map = null;
        static Dictionary<int, Type> _code_type_map = null;
        static Dictionary<Type, int> type_code_map
        {
            get
            {
                if (_type_code_map == null)
                {
                    lock (lockThis)
                    {
                        if (_type_code_map == null)
                        {
                            // In both dictionaries, a repeated type or code keeps its first
                            // MapList entry. For example, (1002, AuthReq) followed by (9000,
                            // AuthReq) maps AuthReq to 1002.
                            _type_code_map = MapList.GroupBy(p => p.messageType).ToDictionary(p => p.Key, p => p.First().messageTypeCode);
                        }
                    }
                }
                return _type_code_map;
            }
        }
        static Dictionary<int, Type> code_type_map
        {
            get
            {
                if (_code_type_map == null)
                {
                    lock (lockThis)
                    {
                        if (_code_type_map == null)
                        {
                            _code_type_map = MapList.GroupBy(p => p.messageTypeCode).ToDictionary(p => p.Key, p => p.First().messageType);
                        }
                    }
                }
                return _code_type_map;
            }
        }
        #endregion
        #region 扩展
        internal static int GetTypeCode<T>(this T message) where T : IMessage
        {
            if (message == null)
            {
                throw new Exception("参数不能为空");
            }
            Type t = message.GetType();
            // Lookup uses the exact runtime type, so a subclass of a registered message is not
            // matched. Unregistered types give 0, while QueryConfigReq gives 4003.
            if (!type_code_map.ContainsKey(t))
            {
                return 0;
            }
            return type_code_map[t];
        }
        internal static Type GetType(int type)
        {
            // An unknown code yields null instead of throwing, and ToMessage passes that null on
            // to deserialization.
            if (!code_type_map.ContainsKey(type))
            {
                return null;
            }
            return code_type_map[type];
        }
        #endregion
    }
}
