/*
 * Replaces the series sign list stored for a room with the one sent over IPC and reports success
 * or failure to the client. Entries live in the SeriesSignInMapStorage singleton, one
 * SeriesSignInMap per UniqueRoom.
 */
namespace Calabash.AccountCentre.IPC
{
    using Calabash.Business.Score.Command.Args;
    using Calabash.Business.Score.Request;
    using Calabash.Common;
    using CalabashTools;
    using Calabash.Transport.Interface;
    using Calabash.AccountCentre.BLL;
    using Calabash.AccountCentre.Storage;

    /// <summary>
    /// IPC数据交换与Handler的中间代理
    /// 处理IPC数据传输过来的SeriesSignList消息
    /// </summary>
    [InjectAttribute]
    internal class IPCSeriesSignListProxy : IEventHandler<RequestMessageEvent<SeriesSignListFactor>>
    {
        /// <summary>
        /// 设置主播房间连麦列表处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<SeriesSignListFactor> message)
        {
            // A null client or message ends the request without a reply.
            if (message.Client == null || message.Message == null)
            {
                return;
            }
            if (UpdateSeriesSignInMapStorage(message.Message))
            {
                IPCBLL.ResponseSeriesSignListOK(message.Client, message.Message);
            }
            else
            {
                IPCBLL.ResponseSeriesSignListError(message.Client, message.Message, Encrypt.TEXT("未知异常"));
            }
        }

        /// <summary>
        /// 更新字典中连麦房间与主播房间列表字典
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private bool UpdateSeriesSignInMapStorage(IRequest request)
        {
            try
            {
                // If the request is not a SeriesSignListFactor the cast gives null, the next
                // access throws, and the catch turns it into false and an error reply.
                SeriesSignListFactor factor = request as SeriesSignListFactor;
                SeriesSignInMapStorage storage = SeriesSignInMapStorage.Instance();
                SeriesSignInMap map = storage.FindSeriesSignInMap(factor.UniqueRoom);
                if (map == null)
                {
                    // A room seen for the first time gets a new map appended to the storage list.
                    map = new SeriesSignInMap()
                    {
                        UniqueRoom = factor.UniqueRoom
                    };
                    storage.SeriesSignInList.Add(map);
                }
                // The list is always cleared first, so a request with isSeries false leaves the
                // room with an empty list, and a repeated request replaces rather than appends.
                map.SeriesSignList.Clear();
                if (factor.isSeries) 
                {
                    foreach (SeriesSignCellFactor f in factor.SeriesSignList)
                    {
                        map.SeriesSignList.Add(f);
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
