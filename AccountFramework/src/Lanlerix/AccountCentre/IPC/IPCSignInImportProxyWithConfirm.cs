/*
 * Imports backed-up score data for a room over IPC in two rounds. On the first request it reads
 * the backup stamp from a .txt file in the import folder and checks the ten cells 0.Json to 9.Json
 * for fan accounts already present locally. A conflict is reported with the backup time; otherwise
 * the cells are merged. On the second request a confirm overwrites each local cell with the
 * imported one, while a refusal only reloads the import storage. The score centre is saved at the
 * end of each round that does not stop early.
 */
namespace Calabash.AccountCentre.IPC
{
    using System;
    using System.IO;
    using System.Linq;
    using Calabash.Business.Score.Model;
    using Calabash.Business.Score.Request;
    using Calabash.Common;
    using Calabash.Transport.Interface;
    using Calabash.AccountCentre.BLL;
    using Calabash.AccountCentre.Conf;
    using Calabash.AccountCentre.Storage;
    using CalabashTools;
    
    /// <summary>
    /// IPC数据交换与Handler的中间代理
    /// 处理IPC数据传输过来的ReportImportConfirm消息（是否删除开关）
    /// </summary>
    [InjectAttribute]
    internal class IPCSignInImportProxyWithConfirm : IEventHandler<RequestMessageEvent<Business.Score.Request.ScoreImportRequest>>
    {
        /// <summary>
        /// 签到数据导入处理
        /// </summary>
        /// <param name="message"></param>        
        public void Handler(RequestMessageEvent<Business.Score.Request.ScoreImportRequest> message)
        {           
            ImportResponse(message.Client, message.Message);
        }

        /// <summary>
        /// 签到数据导入处理，需要判断数据是否冲突
        /// </summary>
        /// <param name="client">通信组件实例（发送数据）</param>
        /// <param name="request">请求组件实例（获取具体内容）</param>
        private void ImportResponse(IClient client, ScoreImportRequest request)
        {
            // Without a centre, client or request nothing is sent.
            if (AccountCentrer.Instance() == null || client == null || request == null)
            {
                return;
            }
            // Any exception from the import is reported with the conflict flag set and the second
            // flag true, together with the exception text.
            bool isConflict = true;
            try
            {
                ImportResponseDetail(client, request);                
            }
            catch (Exception e)
            {
                IPCBLL.ResponseScoreImportError(client, request, isConflict, true, e.Message);
            }            
        }
        /// <summary>
        /// 导入签到数据到平台
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        private void ImportResponseDetail(IClient client, ScoreImportRequest request)
        {
            if (request == null || request.UniqueRoom == null)
            {
                return;
            }
            // The import storage is reloaded, then GetScoreImportStorage is given a temporary
            // anchor for the room and user together with the import path.
            ScoreImportStorage scoreImportStorage = ScoreImportStorage.Instance();
            scoreImportStorage.ReloadScoreStorage();
            //1.加载签到数据
            Anchor temp = new Anchor(request.UniqueRoom, request.UserId);
            FileBLL.GetScoreImportStorage(temp, request.Path);
            
            // IsSecondConfirm selects the overwrite-or-abandon round, otherwise this is the first
            // round with conflict detection; in the abandon case no reply is sent here and the
            // save below still runs.
            if (request.IsSecondConfirm)
            {
                if (request.IsConfirm)
                {
                    //(1)直接导入
                    for (int i = 0; i < 10; i++)
                    {
                        string filename = string.Format("{0}{1}", i.ToString(), Encrypt.TEXT(".Json"));
                    
                        //a.读取待导入Cell
                        string filepath = Path.Combine(request.Path, filename);
                        //path：npack/0.Json
                        ScoreCell cell = ScoreImportStorage.Instance().GetScoreCell(filepath);

                        //b.读取现有Cell
                        string currentfilepath = Path.Combine(StorageConfig.SCORE_FILE_DIRECTORY, Convert.ToString(request.UniqueRoom.GetHashCode()), filename);
                        //path：C:/score/11111/0.json
                        ScoreCell currentCell = ScoreStorage.Instance().GetScoreCell(currentfilepath) ?? ScoreStorage.Instance().FindScoreCell(currentfilepath, temp, FileIO.ReadFromFile(currentfilepath, false));
                        
                        //c.用待导入数据覆盖现有数据
                        bool isSuccess = Cover(cell, currentCell);
                        // A failed cover replies with an error and returns before
                        // SaveScoreStorage; covers done at lower indices are not undone here.
                        if (!isSuccess)
                        {
                            IPCBLL.ResponseScoreImportError(client, request, false, false);
                            return;//一旦失败，终止
                        }
                    }
                    IPCBLL.ResponseScoreImportOK(client, request, true, false, true);
                }
                else
                {
                    //(2)删除内存备份数据统一用传进来的数据;,实现放弃导入数据                
                    ScoreImportStorage.Instance().ReloadScoreStorage();
                }
            }
            else
            {
                //(3)检测备份时间戳
                //读取当前时间戳(文件系修改时间)
                FileInfo[] fileInfos = FileIO.ListSubFiles(request.Path);
                // Stays empty when the folder holds no .txt file, and a conflict reply then
                // carries an empty time.
                string backupTime = "";
                for (int i = 0; i < fileInfos.Length; i++)
                {
                    string path = fileInfos[i].FullName;
                    string extension = path.Substring(path.LastIndexOf(".") + 1, path.Length - path.LastIndexOf(".") - 1);
                    if (extension.Equals("txt"))
                    {
                        //"time.txt"文件中的时间戳
                        string value = FileIO.ReadFromFile(path, false);
                        // The first .txt file found is parsed as a second stamp like the one
                        // IPCScoreExportProxy writes; non-numeric content throws and ends in
                        // ImportResponse's error reply.
                        int timestamp = Convert.ToInt32(value);
                        backupTime = DateTimeBLL.Format2Date(timestamp);
                        break;
                    }
                }

                //(4)导入签到数据：是否冲突检测
                bool isConflict = IsConflict(request);
                // HandleConflict sends the reply; when it returns, conflict or not, the save below
                // runs.
                HandleConflict(client, request, isConflict, backupTime);
            }

            //保存该Token下签到数据到本地
            ScoreCentre.Instance().SaveScoreStorage();        
        }
        /// <summary>
        /// 导入时，处理冲突
        /// </summary>
        /// <param name="client"></param>
        /// <param name="request"></param>
        /// <param name="isConflict"></param>
        /// <param name="backupTime"></param>
        private void HandleConflict(IClient client, ScoreImportRequest request, bool isConflict, string backupTime)
        {
            //存在冲突，则直接返回
            if (isConflict)
            {                
                // A conflict reply carries only the backup time and leaves local data unmerged.
                IPCBLL.ResponseScoreImportError(client, request, isConflict, false, backupTime);                
                return;
            }
           
            #region 不存在冲突，则合并
            for (int i = 0; i < 10; i++)
            {
                string filename = string.Format("{0}{1}", i.ToString(), Encrypt.TEXT(".Json"));
               
                //a.读取待导入Cell
                string filepath = Path.Combine(request.Path,filename);
                ScoreCell cell = ScoreImportStorage.Instance().GetScoreCell(filepath);

                //b.读取现有Cell
                string currentfilepath = Path.Combine(StorageConfig.SCORE_FILE_DIRECTORY, Convert.ToString(request.UniqueRoom.GetHashCode()), filename);
                // The local cell is taken from ScoreStorage by path, and only if that gives null
                // is it built from the file content by FindScoreCell.
                ScoreCell currentCell = ScoreStorage.Instance().GetScoreCell(currentfilepath) ?? ScoreStorage.Instance().FindScoreCell(currentfilepath, new Anchor(request.UniqueRoom, request.UserId), FileIO.ReadFromFile(currentfilepath, false));

                //c.合并待导入数据和现有数据，并保存
                bool isSuccess = Merge(cell, currentCell);
                // A failed merge at one index stops the loop; merges at lower indices are not
                // undone, and the save in ImportResponseDetail still follows.
                if (!isSuccess)
                {                    
                    IPCBLL.ResponseScoreImportError(client, request, isConflict, true, "");
                    return;//一旦失败，终止
                }            
            }

            IPCBLL.ResponseScoreImportOK(client, request, isConflict, false, false);
            #endregion
        }
        /// <summary>
        /// 合并签到数据
        /// </summary>
        /// <param name="importCell"></param>
        /// <param name="cell"></param>
        private bool Merge(ScoreCell importCell, ScoreCell cell)
        {
            try
            {
                // A missing import cell fails the merge, so every index 0 to 9 needs an import
                // cell.
                if (importCell == null)
                {
                    return false;
                }

                if (cell == null)
                {                    
                    // With no local cell, cell becomes the import cell itself; the ToList snapshot
                    // below lets the loop add to that same collection without modifying the one
                    // being enumerated.
                    cell = importCell;//现有导入的
                }

                var list = importCell.FansAccounts.ToList();
                foreach (ScoreAccount r in list)
                {
                    var tempScoreAccount = r;
                    if (r != null)
                    {
                        // Accounts are added without a duplicate check of their own;
                        // HandleConflict reaches this only after IsConflict found no shared
                        // account.
                        cell.FansAccounts.Add(tempScoreAccount);
                    }                    
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 覆盖签到数据
        /// </summary>
        /// <param name="importCell"></param>
        /// <param name="cell"></param>
        private bool Cover(ScoreCell importCell, ScoreCell cell)
        {
            try
            {
                if (importCell == null)
                {
                    return false;
                }

                // Existing fans are cleared so the local cell ends with exactly the imported
                // non-null accounts; if there is no local cell the Add below throws and the catch
                // returns false.
                if (cell != null)
                {
                    cell.ClearFans();
                }

                var list = importCell.FansAccounts.ToList();
                foreach (ScoreAccount r in list)
                {
                    var tempScoreAccount = r;
                    if (r != null)
                    {
                        cell.FansAccounts.Add(tempScoreAccount);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// 数据冲突检测
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private bool IsConflict(ScoreImportRequest request)
        {
            // A request without a room counts as no conflict.
            if (request == null || request.UniqueRoom == null)
            {
                return false;
            }
            for (int i = 0; i < 10; i++)
            {
                string filename = string.Format("{0}{1}", i.ToString(), Encrypt.TEXT(".Json"));

                //待导入的签到数据
                string filepath = Path.Combine(request.Path, filename);
                //范例：path：npack/0.Json
                ScoreCell importCell = ScoreImportStorage.Instance().GetScoreCell(filepath);

                //本地的签到数据
                string currentfilepath = Path.Combine(StorageConfig.SCORE_FILE_DIRECTORY, Convert.ToString(request.UniqueRoom.GetHashCode()), filename);
                //范例：C:/score/11111/0.json
                ScoreCell currentCell = ScoreStorage.Instance().GetScoreCell(currentfilepath) ?? ScoreStorage.Instance().FindScoreCell(currentfilepath, new Anchor(request.UniqueRoom, request.UserId), FileIO.ReadFromFile(currentfilepath, false));

                // Only indices where both cells exist are compared, and only index to index: the
                // same account in 2.Json and in 5.Json is not a conflict.
                if (importCell != null && currentCell != null)
                {
                    var list = importCell.FansAccounts.ToList();
                    foreach (ScoreAccount r in list)
                    {
                        // Equality is whatever Contains uses for ScoreAccount, and the first
                        // shared account returns true at once. Example: import 3.Json and local
                        // 3.Json both holding account X gives true.
                        if (currentCell.FansAccounts.Contains(r))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
