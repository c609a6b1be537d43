/*
 * Handles GET api/Status with a JSON object of two lists. One holds the plugin TCP connections
 * from the plugin repository, and the other holds the WebSocket connections from the web client
 * repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using ViewMiddleware.Domain;
using ViewMiddleware.Repository;
using ViewMiddleware.ShareMemory;

namespace ViewMiddleware.Controllers
{
    [Produces("application/json")]
    [Route("api/Status")]
    public class StatusController : Controller
    {
        IPluginRepository pluginRepository;
        IWebClientRepository webClientRepository;
        public StatusController(IPluginRepository pluginRepository, IWebClientRepository webClientRepository)
        {
            this.pluginRepository = pluginRepository;
            this.webClientRepository = webClientRepository;
        }

        public Dictionary<string, Object> Get()
        {
            List<TcpClientConnection> pluginList = new List<TcpClientConnection>();
            // Each repository item is a tuple whose Item2 is the connection. The key in Item1 is
            // left out of the response.
            var temp = pluginRepository.Query().ToList();
            foreach (var p in temp)
            {
                pluginList.Add(p.Item2);
            }

            List<WebClientConnection> webSocketList = new List<WebClientConnection>();
            var temp2 = webClientRepository.Query().ToList();
            foreach (var p in temp2)
            {
                webSocketList.Add(p.Item2);
            }

            // The keys pluginList and webSocketList become the JSON property names.
            return new Dictionary<string, Object>() { { "pluginList", pluginList }, { "webSocketList", webSocketList } };
        }
    }
}
