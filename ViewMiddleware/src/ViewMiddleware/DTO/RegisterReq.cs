/*
 * Registration request identifying a plugin by name, version and id.
 */
using Calabash.Protocol;
using System;

namespace ViewMiddleware.DTO
{
    public class RegisterReq : PeldaTorReqMessage
    {
        public String pluginName;
        public String version;
        public string pluginId;
    }
}
