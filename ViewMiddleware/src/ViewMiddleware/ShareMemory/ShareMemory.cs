/*
 * Packs a browser setting into a fixed binary layout and publishes it through named shared memory
 * for another process to read. BroswerSetting writes a 20-byte header of five 4-byte values
 * followed by one 512-byte UTF-16 slot per URL, and its byte[] constructor reads the same layout
 * back. BroswerShareMemoryService maps two regions when it is constructed. Write copies serialized
 * bytes to the start of the first region and, on Windows, then signals a named auto-reset event so
 * a waiting reader knows new data arrived. WritePort puts a 4-byte port value at the start of the
 * second region.
 */
using Calabash.Common;
using Microsoft.AspNetCore.Http.Features;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace ViewMiddleware.ShareMemory
{
    public class BroswerSetting
    {
        public uint Flag { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int FPS { get; set; }
        /// <summary>
        /// Derived from Urls, so it always matches the number of slots Serialize emits.
        /// </summary>
        public int UrlCount { get { return Urls.Count; } }
        public List<string> Urls { get; set; }

        /// <summary>
        /// Byte size of each URL slot: 512 bytes of UTF-16, which is 256 characters.
        /// </summary>
        int strLength = 512;
        public BroswerSetting()
        {
            Urls = new List<string>();

        }

        public byte[] Serialize()
        {
            List<byte> buff = new List<byte>();

            // Header layout is Flag at offset 0, Width at 4, Height at 8, FPS at 12 and the URL
            // count at 16, each 4 bytes in machine byte order. The byte[] constructor reads the
            // same offsets.
            buff.AddRange(BitConverter.GetBytes(Flag));
            buff.AddRange(BitConverter.GetBytes(Width));
            buff.AddRange(BitConverter.GetBytes(Height));
            buff.AddRange(BitConverter.GetBytes(FPS));
            buff.AddRange(BitConverter.GetBytes(UrlCount));

            foreach (var v in Urls)
            {
                byte[] bytes = new byte[strLength];
                // Longer URLs are cut at 512 bytes; for example, a 300-character URL encodes to
                // 600 bytes and keeps only its first 256 characters. Shorter URLs leave the rest
                // of the slot zero, which the reader trims.
                var strBytes = Encoding.Unicode.GetBytes(v).Take(strLength).ToArray();

                Array.Copy(strBytes, bytes, strBytes.Length);

                buff.AddRange(bytes);
            }


            // Total length is 20 + 512 × count; for example, two URLs give 1044 bytes.
            return buff.ToArray();
        }

        /// <summary>
        /// data must hold at least 20 + 512 × count bytes, where count is the value read at offset
        /// 16, or the reads below throw.
        /// </summary>
        public BroswerSetting(byte[] data)
        {
            Urls = new List<string>();

            Flag = BitConverter.ToUInt32(data, 0);
            Width = BitConverter.ToInt32(data, 4);
            Height = BitConverter.ToInt32(data, 8);
            FPS = BitConverter.ToInt32(data, 12);
            int urlCount = BitConverter.ToInt32(data, 16);

            for (int i = 0; i < urlCount; i++)
            {
                // Slot i starts at 20 + i × 512; for example, the second URL starts at byte 532.
                string url = Encoding.Unicode.GetString(data, 20 + i * strLength, strLength);
                // Removes the zero padding left by Serialize.
                Urls.Add(url.Trim('\0'));
            }
        }
    }

    [Inject]
    public class BroswerShareMemoryService : IBroswerShareMemoryService
    {
        /// <summary>
        /// Holds the serialized browser setting; port_mmf holds the port value.
        /// </summary>
        MemoryMappedFile mmf;
        MemoryMappedFile port_mmf;
        [DllImport("Kernel32.dll", SetLastError = true)]
        private extern static IntPtr CreateEvent(
          IntPtr lpEventAttributes,
          bool bManualReset,
          bool bInitialState,
          string lpName);

        [DllImport("Kernel32.dll", SetLastError = true)]
        private extern static IntPtr OpenEvent(
          uint dwDesiredAccess,
          bool bInheritHandle,
          string lpName);

        [DllImport("Kernel32.dll")]
        private extern static bool SetEvent(IntPtr hEvent);

        [DllImport("Kernel32.dll")]
        private extern static WaitForSingleObjectResult WaitForSingleObject(IntPtr hHandle, int dwMilliseconds);

        public BroswerShareMemoryService()
        {
            mmf = Open(Config.BROSWER_SHAREMEMORY_NAME, Config.BROSWER_SHAREMEMORY_SIZE);
            port_mmf = Open(Config.BROSWER_SHAREMEMORY_NAME_PORT, Config.BROSWER_SHAREMEMORY_PORT_SIZE);
        }

        /// <summary>
        /// Named shared memory exists only on Windows; elsewhere a file of that name under the temp folder is mapped.
        /// </summary>
        static MemoryMappedFile Open(string name, int size)
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                // CreateOrOpen attaches to the region if another process already created it,
                // otherwise it creates the region with the given size.
                return MemoryMappedFile.CreateOrOpen(name, size);
            }
            // Opens or creates the file and maps it with a capacity of size bytes.
            return MemoryMappedFile.CreateFromFile(Path.Combine(Path.GetTempPath(), name), FileMode.OpenOrCreate, null, size);
        }

        /// <summary>
        /// Created on the first Windows Write and reused for every later write.
        /// </summary>
        IntPtr updateEvent = IntPtr.Zero;

        /// <summary>
        /// Writes the browser setting at the start of the shared memory, then signals the update event.
        /// </summary>
        public void Write(byte[] data)
        {
            // A new view stream starts at offset 0, so each write overwrites from the start. Bytes
            // past data's length from an earlier, longer write stay in place, and data must fit
            // within BROSWER_SHAREMEMORY_SIZE.
            using (MemoryMappedViewStream ms = mmf.CreateViewStream())
            {
                var bw = new BinaryWriter(ms);
                bw.Write(data);
            }
            // Only Windows gets the event; on other platforms readers receive no signal.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                if (updateEvent == IntPtr.Zero)
                {
                    // Auto-reset and initially unsignalled. If an event with this name already
                    // exists, CreateEvent returns a handle to it, so the writer and the reader
                    // share one event whichever of them creates it first.
                    updateEvent = CreateEvent(IntPtr.Zero, false, false, Config.BROSWER_UPDATE_EVENT_NAME);
                }
                // Releases one waiting thread; the auto-reset event then clears itself.
                SetEvent(updateEvent);
            }
        }

        void WritePort(int port)
        {
            if (port_mmf != null)
            {
                using (MemoryMappedViewStream portms = port_mmf.CreateViewStream())
                {
                    var portbw = new BinaryWriter(portms);
                    // Writes the 4 bytes of port from offset 0 of the port region.
                    portbw.Write(BitConverter.GetBytes(port));
                }
            }
        }



    }
}
