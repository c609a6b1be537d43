/*
 * Writes every non-null cell in the shared ScoreStorage.Set to its own JSON file in the current
 * room's upload folder. StartSaveAsync runs SaveToLocal on a background thread every 10 seconds.
 * SaveToLocal reads _scoreStorage, so InitStorage has to run before the thread starts, or each
 * pass writes nothing. Unlike SendCellHandler, it keeps no filter by room and sends nothing to
 * shared memory.
 */
using Calabash.AccountCentre.Storage;
using CalabashTools;
using System.Threading;

namespace Calabash.AccountCentre.DataUploadHandler
{
    /// <summary>
    /// 上传数据（拆分方法）
    /// </summary>
    public class SendAllHandler : IMessagePackHandler
    {
        #region 字段
        ScoreStorage _scoreStorage;
        DataUploadShareMemoryModel _shareModel;
        #endregion

        #region 构造
        public SendAllHandler()
        {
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
        /// 异步存入本地
        /// </summary>
        private void StartSaveAsync()
        {
            // A background thread does not keep the process alive. The loop has no exit, so it
            // runs until the process ends.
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

        #region  方法：存本地
        /// <summary>
        /// 存入本地文件
        /// </summary>
        private void SaveToLocal()
        {
            // With no storage, no anchor or no room, the pass writes nothing and waits for the
            // next tick.
            if (_scoreStorage != null &&
               _scoreStorage.Anchor != null &&
               _scoreStorage.Anchor.UniqueRoom != null)
            {
                Tools.Model.Protocol.UniqueRoom uniqueRoom = _scoreStorage.Anchor.UniqueRoom;
                string localPath = BLL.FileBLL.GetDataUploadFolder(uniqueRoom);
                // File names are 0, 1, 2 and so on, counting only non-null cells. For example, Set
                // [a, null, b] writes a to "0" and b to "1". Each pass reuses these names, so the
                // same files are written again every 10 seconds.
                int index = 0;
                foreach (var cell in _scoreStorage.Set)
                {
                    if (cell != null)
                    {
                        string cellJson = cell.ToJson(cell);
                        string path = System.IO.Path.Combine(localPath, index.ToString());
                        FileIO.Write2File(path, cellJson, false);
                        index++;
                    }

                }
            }
        }
        #endregion
        #endregion

    }
}
