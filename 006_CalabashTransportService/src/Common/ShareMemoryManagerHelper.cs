using System.IO;
using System.IO.MemoryMappedFiles;

namespace Calabash.Transport.Service.Common
{
    internal static class ShareMemoryManagerHelper
    {
        public const int BUFFE_SIZE = 4;

        /// <summary>
        /// 共享内存
        /// </summary>
        private static MemoryMappedFile mmf;


        /// <summary>
        /// 读共享内存
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] Read(string key)
        {
            byte[] buff = new byte[BUFFE_SIZE];
            using (var mmf = MemoryMappedFile.CreateOrOpen(key, BUFFE_SIZE))
            {
                using (var stream = mmf.CreateViewStream())
                {
                    stream.Read(buff, 0, buff.Length);
                }
            }
            return buff;
        }

        /// <summary>
        /// 写共享内存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public static void Write(string key, byte[] data)
        {
            if (mmf == null)
            {
                mmf = MemoryMappedFile.CreateOrOpen(key, BUFFE_SIZE);
            }

            using (var stream = mmf.CreateViewStream())
            {
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(data);
            }
        }
    }
}
