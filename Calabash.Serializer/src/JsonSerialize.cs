/*
 * Turns the current instance into a JSON string with Newtonsoft.Json by passing itself to a
 * private helper, which catches any exception thrown during conversion and rethrows it as a
 * JsonException carrying the original message and the original exception as its inner exception.
 */
using Calabash.Serializer.Interface;
using Newtonsoft.Json;
using System;

namespace Calabash.Serializer
{
    public partial class JsonSerialize : IJsonSerialize
    {
        public string Serialize()
        {
            return ConvertJson(this);
        }

        private string  ConvertJson(JsonSerialize json)
        {
            var json_string = "{}";
            try
            {
                json_string = JsonConvert.SerializeObject(json);
            }
            catch (Exception exception)
            {
                throw new JsonException(exception.Message, exception);
            }


            return json_string;
        }
    }
}
