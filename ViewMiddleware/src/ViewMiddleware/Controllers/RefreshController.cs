/*
 * Handles GET api/Refresh/{layerIndex}. It gives that layer's URL a new random query string and
 * writes the whole serialized setting to browser shared memory. It returns false when there is no
 * setting or when the index is past the end of the list.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using ViewMiddleware.ShareMemory;

namespace ViewMiddleware.Controllers
{
    [Produces("application/json")]
    [Route("api/Refresh")]
    public class RefreshController : Controller
    {
        [HttpGet("{layerIndex}")]
        public bool Get(int layerIndex)
        {
            if (Config.CurrentSetting != null && Config.CurrentSetting.Urls.Count > layerIndex)
            {
                string url = Config.CurrentSetting.Urls[layerIndex];
                string layerParam = "Layer" + (layerIndex + 1).ToString();
                int index = url.LastIndexOf(layerParam);
                // Layer indexes are zero-based, but URL names are one-based. For example, index 0
                // with .../Layer1?r=abc becomes .../Layer1?r= followed by a new guid, and anything
                // after Layer1 is dropped.
                url = url.Substring(0, index + layerParam.Length) + "?r=" + Guid.NewGuid();
                Config.CurrentSetting.Urls[layerIndex] = url;
                broswerShareMemoryService.Write(Config.CurrentSetting.Serialize());
                return true;
            }
            return false;
        }


        IBroswerShareMemoryService broswerShareMemoryService;
        public RefreshController(IBroswerShareMemoryService broswerShareMemoryService)
        {
            this.broswerShareMemoryService = broswerShareMemoryService;
        }
    }
}
