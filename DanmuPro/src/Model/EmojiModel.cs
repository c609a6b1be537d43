/*
 * Describes an emoji as a Tag string plus a resource Url and a path flag. Equality and hashing
 * both use Tag alone, so hash-based collections treat same-Tag entries as duplicates.
 */
using System;

namespace DanmuPro.Model
{
    /// <summary>
    /// emoji数据模型
    /// </summary>
    public class EmojiModel : IEquatable<EmojiModel>
    {
        /// <summary>
        /// 标记名称，解析出来的用于按钮替换的字符串
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// 资源路径
        /// </summary>
        public string Url { get; set; }

        private bool _isAbsolutePath = false;
        /// <summary>
        /// 是否是绝对路径，如果是绝对路径就直接使用，否则要把资源文件夹的路径拼在最前面
        /// </summary>
        public bool IsAbsolutePath
        {
            get { return _isAbsolutePath; }
            set { _isAbsolutePath = value; }
        }

        /// <summary>
        /// 判断对象是否相等
        /// </summary>
        public bool Equals(EmojiModel other)
        {
            // Url and IsAbsolutePath are ignored, so two entries with the same Tag but different
            // files compare equal.
            return Tag == other.Tag;
        }

        public override int GetHashCode()
        {
            return this.Tag.GetHashCode();
        }
    }
}
