namespace Calabash.Protocol.Serializer
{
    /// <summary>
    /// The header is 24 bytes: 4 for Length, 8 for TimeStamp, 4 for MessageType, 4 for CheckCode
    /// and 2 each for the ports. Length counts the header plus Data.
    /// </summary>
    internal class Packet
    {
        /// <summary>
        /// 包体长度
        /// </summary>
        internal int Length;
        /// <summary>
        /// 包时间戳
        /// </summary>
        internal ulong TimeStamp;
        /// <summary>
        /// 包类型代码
        /// </summary>

        internal int MessageType;
        /// <summary>
        /// 校验码
        /// </summary>
        internal uint CheckCode;
        /// <summary>
        /// 远程端口
        /// </summary>
        internal ushort SrcPort;
        /// <summary>
        /// 本地端口
        /// </summary>
        internal ushort DestPort;
        /// <summary>
        /// 数据
        /// </summary>
        internal byte[] Data;
    }
}
