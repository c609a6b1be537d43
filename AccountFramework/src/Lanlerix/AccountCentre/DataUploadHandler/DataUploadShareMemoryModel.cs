/*
 * Keeps one shared-memory block for the data upload handlers. Both SendAllHandler and
 * SendCellHandler fetch it through Instance(). The first call builds the object, and its
 * constructor opens a 40960-byte region under DataUploadConfig.CELL_SHARE_MEMORY_NAME through
 * ShareBLL. Callers then write to that region through the public sendCellShare field.
 */
using Calabash.AccountCentre.Conf;
using CalabashShare;

namespace Calabash.AccountCentre.DataUploadHandler
{
    /// <summary>
    /// 数据上传业务
    /// </summary>
    public class DataUploadShareMemoryModel
    {
        #region 单例
        private static DataUploadShareMemoryModel _dataUploadShareMemoryModel;
        /// <summary>
        /// Creates the single instance on the first call and returns that same object on every
        /// later call.
        /// </summary>
        public static DataUploadShareMemoryModel Instance()
        {
            if (_dataUploadShareMemoryModel == null)
            {
                _dataUploadShareMemoryModel = new DataUploadShareMemoryModel();
            }
            return _dataUploadShareMemoryModel;
        }
        #endregion

        #region 字段
        #region 共享内存属性
        /// <summary>
        /// cell共享内存对象
        /// </summary>
        public ShareMemory sendCellShare = null;
        #endregion

        #endregion

        private DataUploadShareMemoryModel()
        {
            InitShareMemory();
        }
        #region 初始化
        /// <summary>
        /// 初始化共享内存
        /// </summary>
        private void InitShareMemory()
        {
            if (sendCellShare == null)
            {
                // The null check means the region is opened at most once for each instance.
                sendCellShare = ShareBLL.GenerateShareMemory(DataUploadConfig.CELL_SHARE_MEMORY_NAME, 40960);
            }
        }
        #endregion
    }
}
