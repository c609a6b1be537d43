namespace Calabash.Business.DataUpload.Model
{
    /// <summary>
    /// Holds packing progress so a read can report which file and position it reached and whether
    /// processing finished.
    /// </summary>
    public class PackDataCacheModel
    {
        /// <summary>
        /// 打包读取数据时记录现在读取的文件序号
        /// </summary>
        public int CurrentReadFileNum { get; set; }

        /// <summary>
        /// 打包读取数据时记录读取的文件名
        /// </summary>
        public string CurrentReadFileName { get; set; }

        /// <summary>
        /// 记录滤重用时
        /// </summary>
        public int CurrentReadFansNum { get; set; }

        /// <summary>
        /// 记录打包处理状态
        /// </summary>
        public bool ReadStatus { get; set; }
    }
}
