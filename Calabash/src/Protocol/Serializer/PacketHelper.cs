/*
 * Converts messages to Packet objects and bytes, and back again. Sending runs ToPacket (serialize,
 * optional encrypt, fill the header) and then ToBytes. Receiving runs ReadFrom (parse, optional
 * decrypt) and then ToMessage, so both sides need matching crypto or none. The 24-byte header
 * holds Length 4, TimeStamp 8, MessageType 4, CheckCode 4, SrcPort 2 and DestPort 2 bytes,
 * little-endian as BinaryWriter writes them.
 */
using System;
using System.IO;
using System.Linq;

namespace Calabash.Protocol.Serializer
{
    internal static class PacketHelper
    {
        internal static Packet ToPacket(this IMessage msg, ICryptoTransform crypto = null)
        {
            //序列化消息数据
            byte[] msgBuff = msg.Serialize();
            //加密数据
            if (crypto != null)
            {
                // Length below is computed from the encrypted size, so it matches the bytes
                // actually sent.
                msgBuff = crypto.Encrypt(msgBuff);
            }

            Packet packet = new Packet
            {
                //数据区长度24 + 消息体长度之和
                Length = 24 + msgBuff.Length,
                TimeStamp = GetTimeStamp(),
                MessageType = msg.GetTypeCode(),
                CheckCode = GetCheckCode(),
                SrcPort = 0,
                DestPort = 0,
                Data = msgBuff
            };
            return packet;
        }
        internal static IMessage ToMessage(this Packet packet)
        {
            var msgType = MessageTypeHelper.GetType(packet.MessageType);
            return packet.Data.DeSerialize(msgType);
        }
        internal static Packet ReadFrom(byte[] data, ICryptoTransform crypto = null)
        {
            Packet packet = null;
            // A buffer of 24 bytes or fewer returns null, and that includes a header with an empty
            // body.
            if (data != null && data.Length > 24)//如果包长小于24,肯定是一个错误包
            {
                packet = new Packet();
                using (MemoryStream ms = new MemoryStream(data))
                {
                    BinaryReader reader = new BinaryReader(ms);
                    packet.Length = reader.ReadInt32();
                    packet.TimeStamp = reader.ReadUInt64();
                    packet.MessageType = reader.ReadInt32();
                    packet.CheckCode = reader.ReadUInt32();
                    packet.SrcPort = reader.ReadUInt16();
                    packet.DestPort = reader.ReadUInt16();
                    // The body size comes from the header: Length 34 reads 10 bytes. BinaryReader
                    // returns fewer bytes if the buffer ends early, and bytes past Length are
                    // ignored.
                    packet.Data = reader.ReadBytes(packet.Length - 24);
                }
                if (crypto != null)//解密数据
                {
                    packet.Data = crypto.Decrypt(packet.Data);
                }

            }
            return packet;
        }

        internal static byte[] ToBytes(this Packet packet)
        {
            byte[] buff = null;
            //数据区长度24 + 消息体长度之和
            packet.Length = 24 + packet.Data.Length;
            // Length and CheckCode are recomputed here, overwriting what the Packet held;
            // TimeStamp, MessageType and the ports are written as they were set.
            packet.CheckCode = GetCheckCode();
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(ms);
                writer.Write(packet.Length);
                writer.Write(packet.TimeStamp);
                writer.Write(packet.MessageType);
                writer.Write(packet.CheckCode);
                writer.Write(packet.SrcPort);
                writer.Write(packet.DestPort);
                writer.Write(packet.Data);
                buff = ms.ToArray();
            }


            return buff;
        }
        /// <summary>
        /// Seconds since year 1, the whole 64-bit field.
        /// </summary>
        private static ulong GetTimeStamp()
        {
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
            ulong tss = (ulong)ts.TotalSeconds;
            return tss;
        }
        private static uint GetCheckCode()
        {
            // Returns 0, so every packet built here carries a zero check code.
            uint checkCode = 0;


            return checkCode;
        }
    }
}
