/*
 * Request message carrying a plugin id with a command's type, name and data.
 */
using Calabash.Protocol;
using System;

namespace ViewMiddleware.DTO
{
    public class CommandReq : PeldaTorReqMessage
    {
        public String pluginId;
        public string type;
        public string command;
        public string data;
    }
}
