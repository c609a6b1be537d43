/*
 * Converts Message objects to and from a binary packet format. Sending goes through ToPacket (JSON
 * serialization, optional encryption, and a header carrying a type code from MessageTypeHelper),
 * then ToBytes. Receiving goes through ReadFrom (parse the 24-byte header, optional decryption),
 * then ToMessage, which looks the payload type up by its code and deserializes it. The
 * code-to-type table is built once by reflection from IMessageTypeCodeService implementations in
 * the loaded assemblies and cached in static dictionaries. Util derives a 16-byte MD5 key and
 * provides a logical right shift.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace DanmuPro.Encryption
{
    /// <summary>
    /// One pairing of a numeric message code with a Message type, as supplied through
    /// IMessageTypeCodeService.Items.
    /// </summary>
    internal class MessageTypeMapItem
    {
        internal uint messageTypeCode;

        internal Type messageType;

        internal MessageTypeMapItem(uint code, Type type)
        {
            messageTypeCode = code;
            messageType = type;
        }
    }

    /// <summary>
    /// Base of every payload; key is a public field, so PublicFieldAndPropertyResolver includes it
    /// in the JSON.
    /// </summary>
    public abstract class Message
    {
        /// <summary>
        /// 加密
        /// </summary>
        public string key;
    }

    internal static class MessageTypeHelper
    {
        private static List<MessageTypeMapItem> MapList = new List<MessageTypeMapItem>();

        private static object lockThis = new object();

        private static Dictionary<Type, uint> _type_code_map = null;

        private static Dictionary<uint, Type> _code_type_map = null;

        /// <summary>
        /// Runs once, on first use of the helper, so only assemblies already loaded at that moment
        /// contribute mappings.
        /// </summary>
        static MessageTypeHelper()
        {
            // 通过反射全自动获取映射表
            var assignType = typeof(IMessageTypeCodeService);
            var assemblys = AppDomain.CurrentDomain.GetAssemblies();
            // Keeps concrete types implementing IMessageTypeCodeService or any interface derived
            // from it.
            var query = assemblys.SelectMany(p => p.GetTypes()).Where(p => !p.IsAbstract).Where(p => p.GetInterfaces().Any(x => assignType.IsAssignableFrom(x)));

            // Types without a parameterless constructor yield null from CreateInstance and are
            // dropped by OfType; all remaining services' Items are flattened into one list.
            MapList = query.ToList().Distinct().Select(p => CreateInstance(p)).OfType<IMessageTypeCodeService>().SelectMany(p => p.Items).ToList();
        }

        private static object CreateInstance(Type t)
        {
            // Accepts a parameterless constructor of any visibility.
            var ca = t.GetConstructors(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetParameters().Count() == 0).FirstOrDefault();
            if (ca == null)
                return null;
            // Passes nonPublic = true when the chosen constructor is not public, so private or
            // internal constructors can still be invoked.
            return Activator.CreateInstance(t, !ca.IsPublic);
        }

        /// <summary>
        /// Lazily built with double-checked locking; if several items share a type, the first one
        /// listed wins because GroupBy keeps source order.
        /// </summary>
        private static Dictionary<Type, uint> type_code_map
        {
            get
            {
                if (_type_code_map == null)
                {
                    lock (lockThis)
                    {
                        if (_type_code_map == null)
                        {
                            _type_code_map = MapList.GroupBy(p => p.messageType).ToDictionary(p => p.Key, p => p.First().messageTypeCode);
                        }
                    }
                }
                return _type_code_map;
            }
        }

        private static Dictionary<uint, Type> code_type_map
        {
            get
            {
                if (_code_type_map == null)
                {
                    lock (lockThis)
                    {
                        if (_code_type_map == null)
                        {
                            // Duplicate codes resolve the same way: the first type registered for
                            // a code is kept.
                            _code_type_map = MapList.GroupBy(p => p.messageTypeCode).ToDictionary(p => p.Key, p => p.First().messageType);
                        }
                    }
                }
                return _code_type_map;
            }
        }

        /// <summary>
        /// Returns 0 for a type with no registered code, so 0 acts as the unknown-type value in the
        /// header.
        /// </summary>
        internal static uint GetTypeCode<T>(this T message) where T : Message
        {
            if (message == null)
                throw new Exception("参数不能为空");

            var type = message.GetType();
            if (!type_code_map.ContainsKey(type))
                return 0;
            return type_code_map[type];
        }

        /// <summary>
        /// Returns null for an unknown code; callers must handle that before deserializing.
        /// </summary>
        internal static Type GetType(uint type)
        {
            if (!code_type_map.ContainsKey(type))
                return null;
            return code_type_map[type];
        }
    }

    /// <summary>
    /// Wire layout is Length(4) TimeStamp(8) MessageType(4) CheckCode(4) SrcPort(2) DestPort(2), 24
    /// header bytes, followed by Data.
    /// </summary>
    internal class Packet
    {
        /// <summary>
        /// 包长度
        /// </summary>
        internal uint Length;
        /// <summary>
        /// 时间戳
        /// </summary>
        internal UInt64 TimeStamp;
        /// <summary>
        /// 数据类型
        /// </summary>
        internal uint MessageType;
        /// <summary>
        /// 校验
        /// </summary>
        internal uint CheckCode;
        /// <summary>
        /// 源端口
        /// </summary>
        internal ushort SrcPort;
        /// <summary>
        /// 目标端口
        /// </summary>
        internal ushort DestPort;
        /// <summary>
        /// 数据
        /// </summary>
        internal byte[] Data;
    }

    internal static class PacketHelper
    {
        internal static Packet ToPacket(this Message msg, ICryptoTransform crypto = null)
        {
            // Data is serialized first and then encrypted, so Length reflects the encrypted size;
            // for example, 100 encrypted bytes give Length 124.
            byte[] data = SerializerHelper.Serialize(msg);
            if (crypto != null)
                data = crypto.Encrypt(data);
            return new Packet
            {
                Length = (uint)(24 + data.Length),
                TimeStamp = GetTimeStamp(),
                MessageType = msg.GetTypeCode(),
                CheckCode = GetCheckCode(),
                SrcPort = 0,                                    //这里为0x0000，表示由打包工具填入本机端口
                DestPort = 0,                                   //这里为0x0000，表示由打包工具填入目标端口
                Data = data
            };
        }

        internal static Message ToMessage(this Packet packet)
        {
            Type type = MessageTypeHelper.GetType(packet.MessageType);
            return SerializerHelper.DeSerialize(packet.Data, type);
        }

        internal static Packet ReadFrom(byte[] data, ICryptoTransform crypto = null)
        {
            Packet p = null;

            // Input must be strictly longer than 24 bytes, so a header with an empty payload
            // yields null rather than a packet.
            if (data != null && data.Length > 24)
            {
                p = new Packet();
                using (MemoryStream ms = new MemoryStream(data))
                {
                    BinaryReader reader = new BinaryReader(ms);
                    p.Length = reader.ReadUInt32();
                    p.TimeStamp = reader.ReadUInt64();
                    p.MessageType = reader.ReadUInt32();
                    p.CheckCode = reader.ReadUInt32();
                    p.SrcPort = reader.ReadUInt16();
                    p.DestPort = reader.ReadUInt16();
                    // Reads the payload size from the header's Length field, not from the buffer
                    // size; a Length below 24 makes the count negative and ReadBytes throws, while
                    // a Length larger than the buffer returns only the bytes available.
                    p.Data = reader.ReadBytes((int)p.Length - 24);      //因为消息头超过24个字节的不兼容协议，所以去掉24字节
                }

                // Decryption runs on the payload only; the header is always plain.
                if (crypto != null)
                    p.Data = crypto.Decrypt(p.Data);
            }

            return p;
        }

        /// <summary>
        /// 包转二进制
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        internal static byte[] ToBytes(this Packet packet)
        {
            byte[] data = null;

            // Mutates the packet, overwriting Length and CheckCode before writing, so any values
            // set by the caller are replaced; Data must not be null.
            packet.Length = (uint)(24 + packet.Data.Length);
            packet.CheckCode = GetCheckCode();

            using (MemoryStream ms = new MemoryStream())
            {
                // BinaryWriter writes little-endian, matching the BinaryReader order in ReadFrom
                // field for field.
                BinaryWriter writer = new BinaryWriter(ms);
                writer.Write(packet.Length);
                writer.Write(packet.TimeStamp);
                writer.Write(packet.MessageType);
                writer.Write(packet.CheckCode);
                writer.Write(packet.SrcPort);
                writer.Write(packet.DestPort);
                writer.Write(packet.Data);
                data = ms.ToArray();
            }

            return data;
        }

        #region privateMethod

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        private static ulong GetTimeStamp()
        {
            // Whole seconds elapsed since DateTime.MinValue in local time, not Unix epoch seconds.
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
            return (ulong)ts.TotalSeconds;
        }

        /// <summary>
        /// 计算校验码
        /// </summary>
        /// <returns></returns>
        private static UInt32 GetCheckCode()
        {
            // Currently returns 0, so every packet carries a zero check code.
            uint checkCode = 0;

            return checkCode;
        }

        #endregion
    }

    internal static class SerializerHelper
    {
        /// <summary>
        /// TypeNameHandling.Auto writes a $type entry only where a value's runtime type differs
        /// from its declared type, and the binder controls how that name is written and resolved.
        /// </summary>
        private static JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new PublicFieldAndPropertyResolver(),
            Binder = new TypeNameSerializationBinder(),
            TypeNameHandling = TypeNameHandling.Auto
        };

        internal static byte[] Serialize(this Message message)
        {
            byte[] data = null;

            string strMsg = JsonConvert.SerializeObject(message, settings);
            if (!string.IsNullOrEmpty(strMsg))
                data = Encoding.UTF8.GetBytes(strMsg);
            return data;
        }

        /// <summary>
        /// Returns null for null or empty input, and also when the JSON does not produce a Message.
        /// </summary>
        internal static Message DeSerialize(this byte[] data, Type messageType)
        {
            Message message = null;

            if (data != null && data.Length > 0)
            {
                string strMsg = Encoding.UTF8.GetString(data);
                if (!string.IsNullOrEmpty(strMsg))
                    message = JsonConvert.DeserializeObject(strMsg, messageType, settings) as Message;
            }

            return message;
        }

        internal static T DeSerialize<T>(this byte[] data) where T : Message
        {
            return DeSerialize(data, typeof(T)) as T;
        }
    }

    internal class PublicFieldAndPropertyResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> list = new List<MemberInfo>();
            // Both public instance properties and public instance fields are serialized.
            list.AddRange(objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance));
            list.AddRange(objectType.GetFields(BindingFlags.Public | BindingFlags.Instance));
            return list;
        }
    }

    internal class TypeNameSerializationBinder : SerializationBinder
    {
        private static ConcurrentDictionary<string, Type> TypeMap = new ConcurrentDictionary<string, Type>();

        //将类型序列化为assemblyName、typeName两个字符串
        public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            // The name is written as the assembly's full name plus the type's full name.
            assemblyName = serializedType.Assembly.FullName;
            typeName = serializedType.FullName;
        }

        //根据assemblyName、typeName两个字符串构造出类型
        public override Type BindToType(string assemblyName, string typeName)
        {
            //将类型缓存到TypeMap以提高性能
            Type type = null;
            // Lookups use typeName only; assemblyName is not consulted, so the first matching full
            // name found wins.
            if (TypeMap.TryGetValue(typeName, out type))
                return type;
            // Searches only assemblies that are Message's own or that define a Message subtype,
            // and takes the first one containing the full name.
            var assembly = AppDomain.CurrentDomain.GetAssemblies().Where(IsMessageAssembly).Where(p => p.GetTypes().Any(x => x.FullName == typeName)).FirstOrDefault();
            if (assembly != null)
            {
                type = assembly.GetType(typeName);

                // Caches every type of the matched assembly, so later lookups for its other types
                // skip the assembly scan; TryAdd keeps the first entry for a name.
                assembly.GetTypes().ToList().ForEach(p =>
                {
                    TypeMap.TryAdd(p.FullName, p);
                });
            }
            // Null when no qualifying assembly defines the name.
            return type;
        }

        //只从定义了消息类型的程序集中构造类型
        private static bool IsMessageAssembly(Assembly assembly)
        {
            return assembly == typeof(Message).Assembly || assembly.GetTypes().Any(t => typeof(Message).IsAssignableFrom(t));
        }
    }

    internal static class Util
    {
        public static byte[] GetKey()
        {
            // Key material comes from an ini file under the roaming application data folder; when
            // the file is absent, only the fixed separator and the documents path are hashed.
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CalabashTools", "pluginsinfo.ini");
            string data = "";

            if (File.Exists(path))
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    Regex regex = new Regex(@"info=[^\r\n]+");
                    string content = reader.ReadToEnd();
                    // Takes the first info= line and strips the prefix, leaving the rest of that
                    // line.
                    data = "" + regex.Match(content).Value.Replace("info=", "");
                }
            }

            var myDocumentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string plainText = data + "{Calabash&" + myDocumentsPath;
            // Encoding.Default depends on the runtime and system settings, so the same text can
            // hash differently on different machines; MD5 always yields 16 bytes.
            byte[] messageBytes = Encoding.Default.GetBytes(plainText);
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            return md5.ComputeHash(messageBytes);
        }

        /// <summary>
        /// Logical (zero-filling) right shift for a signed int; for example, -8 (0xFFFFFFF8)
        /// shifted by 1 gives 0x7FFFFFFC = 2147483644, and by 2 gives 1073741822.
        /// </summary>
        public static int RightMove(this int data, int pos)
        {
            if (pos == 0)
            {
                return data;
            }
            int mask = 2147483647;
            // Shifting one bit and clearing the sign bit first makes the value non-negative, so
            // the remaining arithmetic shift fills with zeros.
            data >>= 1;
            data &= mask;
            data >>= pos - 1;
            return data;
        }
    }
}
