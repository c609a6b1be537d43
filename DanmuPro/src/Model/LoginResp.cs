/*
 * JSON-serializable response carrying an integer code and msg text.
 */
using Calabash.Serializer;

namespace DanmuPro.Model
{
    class LoginResp : JsonSerialize
    {
        public int code { get; set; }
        public string msg { get; set; }
    }
}
