/*
 * Frames WebSocket messages as a 4-byte length prefix followed by that many bytes of UTF-8 JSON.
 * Package, PackageWsRegisterResp and PackageTcpDisconnect each build a WebSocketPackage and frame
 * it the same way. UnPackage reads the prefix and deserializes the JSON into a
 * WebSocketSendPackage. BitConverter writes and reads the prefix in the machine's byte order,
 * little-endian on x86 and x64.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using System.Buffers;
using Newtonsoft.Json.Linq;
using System.Runtime.CompilerServices;
using ViewMiddleware.DTO;

namespace ViewMiddleware.WebSocketHandler
{
    public static class Serialize
    {

        /// <summary>
        /// package 解包
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static WebSocketSendPackage UnPackage ( byte[] data )
        {
            WebSocketSendPackage package = null;
            try
            {
                // Example: bytes 07 00 00 00 followed by 7 bytes of JSON give headLength 7. Any
                // bytes after those 7 are ignored.
                var headLength = BitConverter.ToInt32(data.Take(4).ToArray(), 0);
                package = JsonConvert.DeserializeObject<WebSocketSendPackage>(Encoding.UTF8.GetString(data.Skip(4).Take(headLength).ToArray(), 0, headLength));
            }
            catch (Exception e)
            {
                // Input that is too short, has a bad length or holds invalid JSON is logged to the
                // console. The method then returns null, so callers must check the result.
                Console.WriteLine($"UnPackage error:{e}");
            }
          
            return package;
        }

        public static byte [] Package( Plugin plugin ,CommandReq commandDTO )
        {
            List<byte> bytes = new List<byte>();
            var jsonStr = JsonConvert.SerializeObject(new WebSocketPackage() { 
                pluginId = plugin.pluginId,
                command = commandDTO.command,
                pluginName = plugin.pluginName,
                version = plugin.version,
                type = commandDTO.type,
                data = JsonConvert.DeserializeObject<JObject>(commandDTO.data),
            });
            var head = Encoding.UTF8.GetBytes(jsonStr);
            bytes.AddRange(BitConverter.GetBytes(head.Length));
            bytes.AddRange(head);
            return bytes.ToArray();
        }

        public static byte[] PackageWsRegisterResp(Plugin plugin)
        {
            List<byte> bytes = new List<byte>();
            var jsonStr = JsonConvert.SerializeObject(new WebSocketPackage() {
                pluginId = "system",
                command = "",
                pluginName = "Velnor中间件",
                type = "register",
                data = JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(plugin)),
            });
            var head = Encoding.UTF8.GetBytes(jsonStr);
            bytes.AddRange(BitConverter.GetBytes(head.Length));
            bytes.AddRange(head);
            return bytes.ToArray();
        }

        public static byte[] PackageTcpDisconnect(Plugin plugin)
        {
            List<byte> bytes = new List<byte>();
            var jsonStr = JsonConvert.SerializeObject(new WebSocketPackage() {
                pluginId = "system",
                command = "",
                pluginName = "Velnor中间件",
                type = "disconnect",
                data = JsonConvert.DeserializeObject<JObject>(JsonConvert.SerializeObject(plugin)),
            });
            var head = Encoding.UTF8.GetBytes(jsonStr);
            bytes.AddRange(BitConverter.GetBytes(head.Length));
            bytes.AddRange(head);
            return bytes.ToArray();
        }
    }
}
