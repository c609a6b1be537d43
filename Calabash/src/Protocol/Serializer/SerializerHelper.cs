/*
 * Turns messages into UTF-8 JSON bytes and back, using one shared settings object with
 * PublicFieldAndPropertyResolver. Deserialization takes its target type from the caller, normally
 * the packet's type code.
 */
using Newtonsoft.Json;
using System;
using System.Text;

namespace Calabash.Protocol.Serializer
{
    internal static class SerializerHelper
    {
        /// <summary>
        /// TypeNameHandling.None writes no $type names, so the JSON itself carries no type
        /// information.
        /// </summary>
        static JsonSerializerSettings settings = new JsonSerializerSettings()
        {
            ContractResolver = new PublicFieldAndPropertyResolver(),
            Binder = new TypeNameSerializationBinder(),
            TypeNameHandling = TypeNameHandling.None
        };
        internal static byte[] Serialize(this IMessage message)
        {
            byte[] data = null;
            string json = JsonConvert.SerializeObject(message, settings);
            if (!string.IsNullOrEmpty(json))
            {
                data = Encoding.UTF8.GetBytes(json);
            }
            return data;
        }
        internal static Message DeSerialize(this byte[] data, Type messageType)
        {

            Message msg = null;
            // Null or empty input, or a result that is not a Message, gives null rather than an
            // exception.
            if (data != null && data.Length > 0)
            {
                string json = Encoding.UTF8.GetString(data);
                if (!string.IsNullOrEmpty(json))
                {
                    msg = JsonConvert.DeserializeObject(json, messageType, settings) as Message;
                }
            }
            return msg;
        }
        internal static T DeSerialize<T>(this byte[] data) where T : Message
        {
            return DeSerialize(data, typeof(T)) as T;
        }

    }
}
