/*
 * Turns messages into UTF-8 JSON bytes and back with Newtonsoft.Json, using one shared settings
 * object. The contract resolver serializes only public instance properties and fields.
 * TypeNameHandling.Auto writes a type name wherever the runtime type differs from the declared
 * one. The binder resolves those names only within the protocol assembly and the assemblies that
 * reference it. Every outgoing JSON string is also echoed to the console.
 */
using Newtonsoft.Json;
using System;
using System.Text;
using System.Reflection;
using System.Linq;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Collections.Concurrent;

namespace Calabash.Protocol.Serializer
{
    internal static class SerializerHelper
    {
        static JsonSerializerSettings settings = new JsonSerializerSettings() { ContractResolver = new PublicFieldAndPropertyResolver(), Binder = new TypeNameSerializationBinder(), TypeNameHandling = TypeNameHandling.Auto };

        internal static byte[] Serialize(this IMessage message)
        {
            byte[] data = null;
            var json = JsonConvert.SerializeObject(message, settings);
            // The console colour is changed only for this line and then set back to gray.
            Console.ForegroundColor = ConsoleColor.DarkBlue;
            Console.WriteLine("TCP Send:" + json);
            Console.ForegroundColor = ConsoleColor.Gray;
            if (!string.IsNullOrEmpty(json))
            {
                data = Encoding.UTF8.GetBytes(json);
            }
            return data;
        }

        internal static Message DeSerialize(this byte[] data, Type messageType)
        {
            Message msg = null;
            // Null or empty input yields null instead of an exception.
            if (data != null && data.Length > 0)
            {
                var json = Encoding.UTF8.GetString(data);
                if (!string.IsNullOrEmpty(json))
                {
                    // Anything that does not deserialize into a Message becomes null because of
                    // the as cast.
                    msg = JsonConvert.DeserializeObject(json, messageType, settings) as Message;
                }
            }
            return msg;
        }

        internal static T DeSerialize<T>(this byte[] data) where T : Message
        {
            return data.DeSerialize(typeof(T)) as T;
        }
    }

    class PublicFieldAndPropertyResolver : DefaultContractResolver
    {
        /// <summary>
        /// Properties are listed before fields, and non-public and static members are never
        /// included.
        /// </summary>
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            var members = new List<MemberInfo>();
            members.AddRange(objectType.GetProperties(BindingFlags.Instance | BindingFlags.Public));
            members.AddRange(objectType.GetFields(BindingFlags.Instance | BindingFlags.Public));
            return members;
        }
    }

    class TypeNameSerializationBinder : SerializationBinder
    {
        static ConcurrentDictionary<string, Type> TypeMap = new ConcurrentDictionary<string, Type>();
        static readonly Assembly ProtocolAssembly = typeof(Message).Assembly;

        /// <summary>
        /// Matches the assembly that defines Message, or any assembly that references an assembly
        /// with a matching name.
        /// </summary>
        private static bool IsMessageAssembly(Assembly assembly)
        {
            if (assembly == ProtocolAssembly)
                return true;
            var protocolName = ProtocolAssembly.GetName();
            return assembly.GetReferencedAssemblies().Any(r => AssemblyName.ReferenceMatchesDefinition(r, protocolName));
        }

        public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            // The type and assembly full names are written unchanged, so BindToType can match them
            // by FullName.
            assemblyName = serializedType.Assembly.FullName;
            typeName = serializedType.FullName;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = null;
            // The cache is keyed by type name only; the assemblyName argument is ignored.
            if(TypeMap.TryGetValue(typeName,out type)){
                return type;
            }
            // Picks the first assembly, in AppDomain load order, that passes IsMessageAssembly and
            // defines a type with this full name.
            var assebmly = AppDomain.CurrentDomain.GetAssemblies().Where(IsMessageAssembly).FirstOrDefault(p => p.GetTypes().Any(x=> x.FullName == typeName));
            if (assebmly!=null){
                type = assebmly.GetType(typeName);
                // Every type in the found assembly is cached, so later names from it skip the
                // scan; names that are not found stay uncached and are scanned again each time.
                assebmly.GetTypes().ToList().ForEach(p=>{
                    TypeMap.TryAdd(p.FullName,p);
                });
            }
            
            return type;
        }
    }
}
