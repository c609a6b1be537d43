// Stands in for CalabashShare.ShareMemory and ShareBLL of the maker's CalabashShare library: a block of shared memory that
// another process opens by name. Named shared memory exists only on Windows; elsewhere the map is backed by a file of
// that name under the temp folder, so another process can read it.
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Threading;

namespace CalabashShare
{
    public class ShareMemory : IDisposable
    {
        private readonly MemoryMappedFile _map;
        private readonly MemoryMappedViewAccessor _view;

        public string Name { get; private set; }
        public int Size { get; private set; }

        /// <summary>Creates the block, or opens it when another process made it already.</summary>
        public ShareMemory(string name, int size)
        {
            Name = name;
            Size = size;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                _map = MemoryMappedFile.CreateOrOpen(name, size);
            }
            else
            {
                var file = new FileStream(Path.Combine(Path.GetTempPath(), name), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                if (file.Length < size) file.SetLength(size);
                _map = MemoryMappedFile.CreateFromFile(file, null, size, MemoryMappedFileAccess.ReadWrite, HandleInheritability.None, false);
            }
            _view = _map.CreateViewAccessor(0, size);
        }

        /// <summary>Writes length bytes of data at offset of the block.</summary>
        public void Write(byte[] data, int offset, int length)
        {
            _view.WriteArray(offset, data, 0, Math.Min(length, Size - offset));
            _view.Flush();
        }

        /// <summary>Reads length bytes from offset of the block into data.</summary>
        public void Read(ref byte[] data, int offset, int length)
        {
            _view.ReadArray(offset, data, 0, Math.Min(Math.Min(length, Size - offset), data.Length));
        }

        public void Dispose()
        {
            _view.Dispose();
            _map.Dispose();
        }
    }

    public static class ShareBLL
    {
        public static ShareMemory GenerateShareMemory(string name, int size)
        {
            return new ShareMemory(name, size);
        }

        /// <summary>Writes text as UTF-8 into the block from its start, ended by a zero byte; clear first zero-fills the whole block.</summary>
        public static void SendTextContent(ShareMemory memory, string text, bool clear)
        {
            if (memory == null) return;
            if (clear) memory.Write(new byte[memory.Size], 0, memory.Size);
            byte[] bytes = Encoding.UTF8.GetBytes((text ?? "") + "\0");
            memory.Write(bytes, 0, bytes.Length);
        }

        /// <summary>Writes the bytes at the start of the block, then signals the update event.</summary>
        public static void SendBytes(ShareMemory memory, byte[] bytes, string eventName)
        {
            if (memory == null || bytes == null) return;
            memory.Write(bytes, 0, bytes.Length);
            TriggerUpdateEvent(memory, eventName);
        }

        /// <summary>Sets the named event a reader waits on (Windows only: named events exist only there).</summary>
        public static void TriggerUpdateEvent(ShareMemory memory, string eventName)
        {
            if (string.IsNullOrEmpty(eventName) || Environment.OSVersion.Platform != PlatformID.Win32NT) return;
            using (var handle = new EventWaitHandle(false, EventResetMode.AutoReset, eventName))
                handle.Set();
        }
    }
}
