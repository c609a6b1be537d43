using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace Calabash.Protocol.Serializer
{
    /// <summary>
    /// Binds serialized type names to the message types of the loaded protocol assemblies (the
    /// class ViewMiddleware's SerializerHelper.cs and DanmuPro's MessageBase.cs each carry a copy of).
    /// </summary>
    class TypeNameSerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Keyed by full type name only; assemblyName is ignored, so the first assembly cached for
        /// a name wins.
        /// </summary>
        static ConcurrentDictionary<string, Type> TypeMap = new ConcurrentDictionary<string, Type>();
        static readonly Assembly ProtocolAssembly = typeof(Message).Assembly;

        private static bool IsMessageAssembly(Assembly assembly)
        {
            if (assembly == ProtocolAssembly)
                return true;
            var protocolName = ProtocolAssembly.GetName();
            // Assemblies that reference the protocol assembly count as message assemblies too.
            return assembly.GetReferencedAssemblies().Any(r => AssemblyName.ReferenceMatchesDefinition(r, protocolName));
        }

        public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            assemblyName = serializedType.Assembly.FullName;
            typeName = serializedType.FullName;
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = null;
            if (TypeMap.TryGetValue(typeName, out type))
            {
                return type;
            }
            var assebmly = AppDomain.CurrentDomain.GetAssemblies().Where(IsMessageAssembly).FirstOrDefault(p => p.GetTypes().Any(x => x.FullName == typeName));
            if (assebmly != null)
            {
                type = assebmly.GetType(typeName);
                // Every type of the found assembly is cached at once, so later names from it skip
                // the scan.
                assebmly.GetTypes().ToList().ForEach(p =>
                {
                    TypeMap.TryAdd(p.FullName, p);
                });
            }

            // Null when no message assembly has the type. Misses are not cached, so each unknown
            // name scans again.
            return type;
        }
    }
}
