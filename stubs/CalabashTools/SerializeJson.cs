// Stands in for CalabashTools.SerializeJson<T>, IJsonSerialize and ISerialize of the maker's CalabashTools library (JSON through Newtonsoft.Json).
using System;
using Newtonsoft.Json;

namespace CalabashTools
{
    /// <summary>Marks a model that is saved and loaded as JSON.</summary>
    public interface IJsonSerialize
    {
    }

    public interface ISerialize
    {
        string Serialize();
        void Deserialize(string text);
    }

    public static class SerializeJson<T>
    {
        /// <summary>The object read from json; default(T) when json is empty or not valid.</summary>
        public static T Instance(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return default(T);
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>JSON text of the object's runtime type.</summary>
        public static string ConvertJson(T obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
