using CalabashTools;
using System;

namespace Calabash.Tools.Model.Serialize
{
    /// <summary>
    /// json序列化
    /// </summary>
    public class JsonSerialize : IJsonSerialize, ISerialize
    {
        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // Serializes through the base type parameter. The output depends on what SerializeJson
            // does with the runtime object.
            return SerializeJson<JsonSerialize>.ConvertJson(this);
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="text"></param>
        public void Deserialize(string text)
        {
            // Every subclass inherits this, so calling Deserialize on any reply model throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
