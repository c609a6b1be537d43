/*
 * Tracks which plugin ids have been seen in the score centre's pluginIdCache and tells the client
 * whether the incoming id was already there, adding it when it was not.
 */
namespace Calabash.AccountCentre.IPC
{
    using System;
    using Calabash.Business.Score.Request;
    using Calabash.Common;
    using Calabash.Transport.Interface;
    using Calabash.AccountCentre.BLL;

    /// <summary>
    /// IPC数据交换与Handler的中间代理
    /// 处理IPC数据传输过来的PluginId消息
    /// </summary>
    [InjectAttribute]
    internal class IPCPluginsIdProxy : IEventHandler<RequestMessageEvent<Business.Score.Request.PluginsIdRequest>>
    {
        /// <summary>
        /// PluginId处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<PluginsIdRequest> message)
        {
            // Without a centre, client or message nothing is recorded and no reply is sent.
            if (AccountCentrer.Instance() == null || message.Client == null || message.Message == null)
            {
                return;
            }            
            string currentId = message.Message.PluginId;
            bool isRepeat = false;
            if (AccountCentrer.Instance().ScoreCentre.pluginIdCache != null)
            {
                // The loop repeats the same Contains test, so isRepeat ends true exactly when the
                // id is already in a non-empty cache.
                for (int i = 0; i < AccountCentrer.Instance().ScoreCentre.pluginIdCache.Count;i++ )
                {
                    if (AccountCentrer.Instance().ScoreCentre.pluginIdCache.Contains(message.Message.PluginId) )
                    {
                        isRepeat = true;//说明pluginID存在缓存中
                    }
                }
            }
            if (!isRepeat)
            {
                // A new id is stored before replying, so a second request with the same id gets
                // isRepeat true.
                AccountCentrer.Instance().ScoreCentre.pluginIdCache.Add(currentId);//pluginID添加到缓存中
            }
            IPCBLL.ResponsePluginsId(isRepeat,message.Client, message.Message);
        }
    }
}
