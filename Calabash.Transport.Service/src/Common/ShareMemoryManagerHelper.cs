using System.IO;
using System.IO.MemoryMappedFiles;

namespace Calabash.Transport.Service.Common
{
    /// <summary>
    /// Shares a BUFFE_SIZE-byte value between processes through a map named by key.
    /// </summary>
    internal static class ShareMemoryManagerHelper
    {
        public const int BUFFE_SIZE = 4;

        /// <summary>
        /// 共享内存
        /// </summary>
        private static MemoryMappedFile mmf;


        /// <summary>
        /// Named shared memory exists only on Windows; elsewhere the map is backed by a file of the
        /// same name under the temp folder, so another process can read the port.
        /// </summary>
        private static MemoryMappedFile Open(string key)
        {
            if (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)
            {
                return MemoryMappedFile.CreateOrOpen(key, BUFFE_SIZE);
            }
            var file = new FileStream(Path.Combine(Path.GetTempPath(), key), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            // A shorter file is grown so the BUFFE_SIZE-byte view fits; a longer file is left as
            // it is.
            if (file.Length < BUFFE_SIZE)
            {
                file.SetLength(BUFFE_SIZE);
            }
            // leaveOpen is false, so disposing the map also closes the file stream.
            return MemoryMappedFile.CreateFromFile(file, null, BUFFE_SIZE, MemoryMappedFileAccess.ReadWrite, System.IO.HandleInheritability.None, false);
        }

        /// <summary>
        /// 读共享内存
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] Read(string key)
        {
            byte[] buff = new byte[BUFFE_SIZE];
            // Read opens and disposes its own map on every call, while Write keeps one map open
            // for the life of the process.
            using (var mmf = Open(key))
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
            // Only the first key opens a map; later calls reuse that map whatever key they pass.
            if (mmf == null)
            {
                mmf = Open(key);
            }

            using (var stream = mmf.CreateViewStream())
            {
                // The bytes are written raw from offset 0 with no length prefix.
                BinaryWriter writer = new BinaryWriter(stream);
                writer.Write(data);
            }
        }
    }
}
