/*
 * Reads and writes a four-byte named memory-mapped region, which the TCP endpoint provider uses to
 * publish its server port. Read opens the region on each call and disposes it afterwards. Write
 * opens it once and keeps it in a static field, so later writes reuse that mapping whatever key
 * they pass.
 */
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Net.Sockets;

namespace Calabash.Transport.Service.Common
{
    /// <summary>
    /// 共享内存管理器
    /// </summary>
    static class ShareMemoryManagerHelper
    {

        public const int BUFFE_SIZE = 4;
        private static MemoryMappedFile mmf;

        public static byte[] Read(string key)
        {
            //设置当前的数据缓冲区
            byte[] byteMessage = new byte[BUFFE_SIZE];
            //打开或创建内存映射文件
            using (MemoryMappedFile mmf = MemoryMappedFile.CreateOrOpen(key, BUFFE_SIZE))
            {
                using (MemoryMappedViewStream mmvs = mmf.CreateViewStream())
                {
                    mmvs.Read(byteMessage, 0, byteMessage.Length);
                }
            }
            return byteMessage;
        }

        public static void Write(string key, byte[] data)
        {
            if (mmf == null)
            {
                mmf = MemoryMappedFile.CreateOrOpen(key, BUFFE_SIZE);
            }
            using (MemoryMappedViewStream mmvs = mmf.CreateViewStream())
            {
                BinaryWriter writer = new BinaryWriter(mmvs);
                writer.Write(data);
            }
        }
    }
}
