/*
 * Prepares a room's score folder for export and replies over IPC with the folder path or an error.
 * It stamps the current second count into the folder's .txt files, creating time.txt when none
 * exists. The folder is SCORE_FILE_DIRECTORY joined with the hash code of the request's
 * UniqueRoom, the same way the import side builds its local paths.
 */
namespace Calabash.AccountCentre.IPC
{
    using System;
    using System.IO;
    using Calabash.Business.Score.Model;
    using Calabash.Business.Score.Request;
    using Calabash.Common;
    using Calabash.Transport.Interface;
    using Calabash.AccountCentre.BLL;
    using Calabash.AccountCentre.Conf;
    using CalabashTools;

    /// <summary>
    /// IPC数据交换与Handler的中间代理
    /// 处理IPC数据传输过来的ScoreExportRequest消息
    /// </summary>
    [InjectAttribute]
    internal class IPCScoreExportProxy : IEventHandler<RequestMessageEvent<ScoreExportRequest>>
    {
        /// <summary>
        /// 签到数据导出处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<ScoreExportRequest> message)
        {
            ExportResponse(message.Client, message.Message);
        }

        /// <summary>
        /// 签到数据导出处理
        /// </summary>
        /// <param name="client">通信组件实例（发送数据）</param>
        /// <param name="request">请求组件实例（获取具体内容）</param>
        private void ExportResponse(IClient client, ScoreExportRequest request)
        {
            if (AccountCentrer.Instance() == null || client == null || request == null)
            {
                return;
            }

            try
            {
                //1.获取时间戳,途径保存到本地
                string filepath = Path.Combine(StorageConfig.SCORE_FILE_DIRECTORY, Convert.ToString(request.UniqueRoom.GetHashCode()));
                //范例：C:/score/11111  
                string secondStamp = Convert.ToString(DateTimeBLL.CurrentSecondStamp());
                
                #region 将对应房间的签到数据导出时，获取的时间戳存储到本地（备份时，移植此时间戳到数据中）
                FileInfo[] fileInfos = FileIO.ListSubFiles(filepath);
                bool isHaveTime = false;
                for (int i = 0; i < fileInfos.Length; i++)
                {
                    string path = fileInfos[i].FullName;
                    // The extension is the text after the last dot, compared case-sensitively with
                    // txt; a path with no dot yields the whole path, which does not match.
                    string extension = path.Substring(path.LastIndexOf(".") + 1, path.Length - path.LastIndexOf(".") - 1);
                    if (extension.Equals("txt"))
                    {
                        // Every .txt file in the folder is overwritten with the stamp, not only
                        // time.txt.
                        FileIO.Write2File(path, secondStamp, false);
                        isHaveTime = true;
                    }
                }
                if (!isHaveTime)
                {
                    // time.txt is created only when no .txt file was found.
                    string timepath = Path.Combine(filepath, "time.txt");
                    FileIO.Write2File(timepath, secondStamp, false);
                }
                #endregion

                //2.通知当前签到数据已经准备好
                if (DirectoryBLL.DirectoryExsits(filepath))
                {
                    // OK carries the folder path and is sent only when the folder exists after
                    // stamping.
                    IPCBLL.ResponseScoreExportOK(client, request, filepath);
                }
                else
                {
                    IPCBLL.ResponseScoreExportError(client, request);
                }                
            }
            catch (Exception e)
            {
                // Any exception, such as a null UniqueRoom, is sent back as an error with its
                // message.
                IPCBLL.ResponseScoreExportError(client, request, e.Message);
            }            
        }
    }
}
