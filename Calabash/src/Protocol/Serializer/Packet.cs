namespace Calabash.Protocol.Serializer
{
    /// <summary>
    /// Wire layout in field order: 4+8+4+4+2+2 = 24 header bytes, then Data. Length counts the
    /// header plus Data, so a 10-byte body gives a Length of 34.
    /// </summary>
    internal class Packet
    {
        /// <summary>
        /// 长度
        /// </summary>
        internal int Length;
        /// <summary>
        /// 时间戳
        /// </summary>
        internal ulong TimeStamp;
        /// <summary>
        /// 消息类型
        /// </summary>
        internal int MessageType;
        /// <summary>
        /// 校验码
        /// </summary>
        internal uint CheckCode;
        /// <summary>
        /// 源端口号
        /// </summary>
        internal ushort SrcPort;
        /// <summary>
        /// 目标端口号
        /// </summary>
        internal ushort DestPort;

        internal byte[] Data;

    }
}
