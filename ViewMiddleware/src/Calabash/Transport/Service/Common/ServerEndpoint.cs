/*
 * ServerEndpoint holds a name and a description. ShareMemoryManagerHelper reads and writes a named
 * 4-byte memory-mapped region. Read creates or opens the region and disposes it on every call.
 * Write keeps the mapping from its first call in a static field and reuses it afterwards.
 */
using System.IO.MemoryMappedFiles;

namespace Calabash.Transport.Service.Common
{
    internal abstract class ServerEndpoint
    {
        public string Name;
        public string Description;
    }

    internal static class ShareMemoryManagerHelper
    {
        public const int BUFFE_SIZE = 4;
        private static MemoryMappedFile mmf = null;


        public static byte[] Read(string key)
        {
            byte[] data = new byte[BUFFE_SIZE];
            using (var mmf = MemoryMappedFile.CreateOrOpen(key, BUFFE_SIZE))
            {
                using (var bytestream = mmf.CreateViewStream())
                {
                    // The view is read from offset zero into a fresh 4-byte array.
                    bytestream.Read(data,0,data.Length);
                }
            }
            return data;
        }

        public static void Write(string key, byte[] data)
        {
            if (mmf == null)
            {
                mmf = MemoryMappedFile.CreateOrOpen(key, BUFFE_SIZE);
            }
            
            

            using (var bytestream = mmf.CreateViewStream())
            {
                // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, starting
                // at offset zero of the view.
                new System.IO.BinaryWriter(bytestream).Write(data);
            }
        }
    }
    
}
