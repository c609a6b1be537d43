/*
 * Response message carrying a plugin id with a command's type, name and data.
 */
using Calabash.Protocol;
using System;
using ViewMiddleware.DTO;

namespace ViewMiddleware.DTO
{
    public class CommandResp : PeldaTorRespMessage
    {
        public String pluginId;
        public string type;
        public string command;
        public string data;
    }
}
