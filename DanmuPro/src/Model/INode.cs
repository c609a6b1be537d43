namespace DanmuPro.Model
{
    /// <summary>
    /// 树节点
    /// </summary>
    internal abstract class INode
    {
        /// <summary>
        /// 节点名字
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// 节点父辈
        /// </summary>
        internal INode Parent { get; set; }

        /// <summary>
        /// Json 的格式和树形组织
        /// </summary>
        internal string JSON_NORMAL_PREFIX = "{";
        /// <summary>
        /// List nodes open with "[{" and close with "}]", so each list holds a single object.
        /// </summary>
        internal string JSON_NORMAL_SUFFIX = "}";
        internal string JSON_LIST_PREFIX = "[{";
        internal string JSON_LIST_SUFFIX = "}]";

        /// <summary>
        /// Subjson returns one self-contained JSON object running from this node up to the root.
        /// </summary>
        internal abstract string Subjson();
    }
}
