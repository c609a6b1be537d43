/*
 * Converts between messages, Packet objects and wire bytes. Each packet has a 24-byte
 * little-endian header: Length (4), TimeStamp (8), MessageType (4), CheckCode (4), SrcPort (2) and
 * DestPort (2), followed by the body. Length counts the header as well as the body. The body is
 * the JSON from Serialize, encrypted when a crypto transform is given. The type code comes from
 * MessageTypeHelper.
 */
using System;
using System.IO;

namespace Calabash.Protocol.Serializer
{
    internal static class PacketHelper
    {

        internal static Packet ToPacket(this IMessage msg, ICryptoTransform crypto = null)
        {
            var data = msg.Serialize();
            if (crypto != null) data = crypto.Encrypt(data);
            // With a 100-byte body, Length is 24 + 100 = 124, which is also the total byte count
            // ToBytes writes.
            var packet = new Packet()
            {
                Length = 24 + data.Length,
                TimeStamp = GetTimeStamp(),
                MessageType = msg.GetTypeCode(),
                CheckCode = GetCheckCode(),
                SrcPort = 0,
                DestPort = 0,
                Data = data
            };
            return packet;
        }

        internal static IMessage ToMessage(this Packet packet)
        {
            var type = MessageTypeHelper.GetType(packet.MessageType);
            return packet.Data.DeSerialize(type);
        }

        internal static Packet ReadFrom(byte[] data, ICryptoTransform crypto = null)
        {
            Packet packet = null;
            // Input of 24 bytes or fewer yields null, so a packet with an empty body is never
            // parsed.
            if (data != null && data.Length > 24)
            {
                packet = new Packet();
                using (var stream = new System.IO.MemoryStream(data))
                {
                    var reader = new System.IO.BinaryReader(stream);
                    packet.Length = reader.ReadInt32();
                    packet.TimeStamp = reader.ReadUInt64();
                    packet.MessageType = reader.ReadInt32();
                    packet.CheckCode = reader.ReadUInt32();
                    packet.SrcPort = reader.ReadUInt16();
                    packet.DestPort = reader.ReadUInt16();
                    // The body length comes from the header, not the array size;
                    // BinaryReader.ReadBytes returns fewer bytes if the array ends first.
                    packet.Data = reader.ReadBytes(packet.Length - 24);
                }
                // Decryption happens after parsing, so the header itself is never encrypted.
                if (crypto != null) packet.Data = crypto.Decrypt(packet.Data);
            }

            return packet;
        }

        internal static byte[] ToBytes(this Packet packet)
        {
            byte[] data = null;
            // Length and CheckCode are recomputed here, so any values already set on the packet
            // are overwritten.
            packet.Length = 24 + packet.Data.Length;
            packet.CheckCode = GetCheckCode();
            using (var stream = new System.IO.MemoryStream())
            {
                var writer = new System.IO.BinaryWriter(stream);
                writer.Write(packet.Length);
                writer.Write(packet.TimeStamp);
                writer.Write(packet.MessageType);
                writer.Write(packet.CheckCode);
                writer.Write(packet.SrcPort);
                writer.Write(packet.DestPort);
                writer.Write(packet.Data);
                data = stream.ToArray();
            }


            return data;
        }
        private static ulong GetTimeStamp()
        {
            // The result counts seconds from DateTime's zero tick in local time, not seconds since
            // the Unix epoch.
            var timestamp = new TimeSpan(DateTime.Now.Ticks);
            return (ulong)timestamp.TotalSeconds;
        }

        private static UInt32 GetCheckCode()
        {
            return 0;
        }

        


    }
}
