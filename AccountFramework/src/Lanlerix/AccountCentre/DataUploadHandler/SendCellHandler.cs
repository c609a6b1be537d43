/*
 * Saves the cells that belong to the current room as numbered JSON files every 10 seconds. After
 * each save it signals the shared-memory block and tries to start the external upload process. The
 * constructor runs InitStorage, then InitShareMemory, then StartSaveAsync. That order matters
 * because the thread's first pass reads both _scoreStorage and _shareModel.sendCellShare. The save
 * loop never stops, and it is the only caller of SaveToLocal.
 */
using Calabash.AccountCentre.Storage;
using Calabash.Tools.Model.Protocol;
using CalabashShare;
using CalabashTools;
using System;
using System.Threading;

namespace Calabash.AccountCentre.DataUploadHandler
{
    /// <summary>
    /// 上传数据
    /// </summary>
    public class SendCellHandler : IMessagePackHandler
    {
        #region 字段
        ScoreStorage _scoreStorage;
        DataUploadShareMemoryModel _shareModel;
        #endregion

        #region 构造
        public SendCellHandler()
        {
            InitStorage();
            InitShareMemory();
            // Must come last, since the thread can run SaveToLocal right away.
            StartSaveAsync();
        }
        #endregion
        #region 初始化

        /// <summary>
        /// 初始化存储仓库
        /// </summary>
        private void InitStorage()
        {
            _scoreStorage = ScoreStorage.Instance();
        }

        /// <summary>
        /// 初始化共享内存
        /// </summary>
        private void InitShareMemory()
        {
            if (_shareModel == null)
            {
                _shareModel = DataUploadShareMemoryModel.Instance();
            }
        }

        /// <summary>
        /// 开启线程保存;
        /// </summary>
        private void StartSaveAsync()
        {
            // The thread is a background thread, so it does not keep the process alive. Each pass
            // sleeps 10 000 ms after it finishes, so passes start at least 10 seconds apart.
            Thread _saveLocalThread = new Thread(() =>
            {
                while (true)
                {
                    SaveToLocal();
                    Thread.Sleep(1000 * 10);
                }
            })
            {
                IsBackground = true
            };
            _saveLocalThread.Start();
        }
        #endregion

        #region Method-公共

        #region 方法：存本地
        /// <summary>
        /// 存入本地文件
        /// </summary>
        private void SaveToLocal()
        {
            if (_scoreStorage != null && 
                _scoreStorage.Anchor != null && 
                _scoreStorage.Anchor.UniqueRoom != null)
            {
                UniqueRoom uniqueRoom = _scoreStorage.Anchor.UniqueRoom;
                string localPath = BLL.FileBLL.GetDataUploadFolder(uniqueRoom);
                int index = 0;
                foreach (var cell in _scoreStorage.Set)
                {
                    // Cells with no anchor or room are skipped and do not advance index.
                    if (cell != null && cell.Anchor != null && cell.Anchor.UniqueRoom != null)
                    {
                        // index moves on for every cell that has a room, even one from another
                        // room. The file name therefore keeps the cell's position. For example,
                        // cells in rooms [A, B, A] with A current are written to "0" and "2".
                        if (cell.Anchor.UniqueRoom.Equals(uniqueRoom))
                        {
                            string cellJson = cell.ToJson(cell);
                            string path = System.IO.Path.Combine(localPath, index.ToString());
                            FileIO.Write2File(path, cellJson, false);
                        }
                        index++;
                    }
                }

                // Runs on every pass that gets past the guard, after all files are written,
                // including passes that matched no cells.
                ShareBLL.SendTextContent(_shareModel.sendCellShare, "0",true);

                // Tries to start the upload executable from the configured folder and name, then
                // logs whether the process is running. Any exception is swallowed, so the save
                // loop keeps going.
                try
                {
                    //启动模板同步上传大工具(开始上传状态)
                    Calabash.AccountCentre.BLL.DataUploadBLL.StartupProcessByName(Conf.DataUploadConfig.DATAUPLOAD_FILE_DIRECTORY, Conf.DataUploadConfig.DATAUPLOAD_EXE_NAME, Conf.DataUploadConfig.DATAUPLOAD_PROCESS_NAME, 5);

                    //是否开启
                    bool isProcessRunning = SysCtrl.IsProcessRunning(Conf.DataUploadConfig.DATAUPLOAD_PROCESS_NAME);
                    ConsoleBLL.WriteLine("程序是否开启:" + isProcessRunning);
                }
                catch (Exception)
                {
                    //程序没启动什么也不做
                }


            }
        }
        #endregion


        #endregion



    }
}
