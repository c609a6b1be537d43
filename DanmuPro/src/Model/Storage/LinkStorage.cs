/*
 * Singleton whose only member fetches tutorial link data from DanmuConfig.TUTORIAL_QUERY_URL
 * through Network.HttpGetConnectToServer.
 */
using CalabashTools;
using DanmuPro.Conf;

namespace DanmuPro.Model.Storage
{
    class LinkStorage
    {
        private static LinkStorage _instance;

        /// <summary>
        /// 获取教程连接的数据
        /// </summary>
        internal string LinkTutorial
        {
            get
            {
                // Nothing is cached: each read of the property sends a new request, passing 15000
                // as the second argument.
                return Network.HttpGetConnectToServer(DanmuConfig.TUTORIAL_QUERY_URL, 15000);
            }
        }

        private LinkStorage()
        {   
        
        }

        /// <summary>
        /// 返回实例
        /// </summary>
        /// <returns>实例</returns>
        internal static LinkStorage Instance()
        {
            if (null == LinkStorage._instance)
            {
                LinkStorage._instance = new LinkStorage();
            }
            return LinkStorage._instance;
        }
    }
}
