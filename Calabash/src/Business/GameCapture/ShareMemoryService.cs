using Calabash.Business.GameCapture.Repository;
using Calabash.Business.GameCapture.ShareMemoryDTO;
using Calabash.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Threading;

namespace Calabash.Business.GameCapture
{
    /// <summary>
    /// Writes the blocks into the overlay's shared memory SHAREMEMORY_NAME: the RectSettingCollection
    /// (flag, count, one RectSetting per block), then each block's Lines LineData records at its
    /// LineOffset (its units' lines in order, empty records after them). Signals UPDATE_EVENT when
    /// asked to.
    /// </summary>
    [Inject]
    class ShareMemoryService : IShareMemoryService
    {
        private readonly object lockThis = new object();

        private MemoryMappedFile memory;

        private EventWaitHandle updateEvent;

        void IShareMemoryService.CommitData(IBlockRepository repository, bool needUpdate)
        {
            var blocks = repository.GetAll();
            var collection = new RectSettingCollection { Flag = SettingConfig.HEAD_FLAG, Count = blocks.Count };
            collection.SettingList.AddRange(blocks.Select(p => p.ToShareMemory()));

            var lines = new List<LineData>();
            // The line area starts right after the serialized collection. If its GetSize is H, a
            // first block of 3 lines gets LineOffset H and the next block H + 372.
            int offset = collection.GetSize();
            for (int i = 0; i < blocks.Count; i++)
            {
                var setting = collection.SettingList[i];
                // Filled in before collection.Serialize runs below.
                setting.LineOffset = offset;
                // Danmu of all the block's units are taken in unit order, and any beyond
                // setting.Lines are dropped.
                var blockLines = blocks[i].UnitList.SelectMany(p => p.DanmuList.ToList()).Take(setting.Lines)
                    .Select(p => new LineData { FontColor = p.Color, Txt = p.Txt }).ToList();
                // Padding keeps every block at exactly Lines records, which the running offset
                // assumes.
                while (blockLines.Count < setting.Lines)
                {
                    blockLines.Add(new LineData());
                }
                lines.AddRange(blockLines);
                offset += setting.Lines * new LineData().GetSize();
            }
            // This is built outside the lock; only the mapped write and the signal are serialized.
            byte[] data = collection.Serialize().Concat(lines.SelectMany(p => p.Serialize())).ToArray();

            // The lock covers the lazy creation of the map and the event, and keeps two commits
            // from interleaving their writes.
            lock (lockThis)
            {
                if (memory == null)
                {
                    memory = Open(SettingConfig.SHAREMEMORY_NAME, SettingConfig.SHAREMEMORY_SIZE);
                }
                // Each commit writes from the start of the map. Bytes past data.Length keep
                // whatever an earlier, longer commit left.
                using (var stream = memory.CreateViewStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                if (needUpdate)
                {
                    if (updateEvent == null)
                    {
                        // With AutoReset, each Set releases one waiting thread and the event then
                        // resets itself.
                        updateEvent = new EventWaitHandle(false, EventResetMode.AutoReset, SettingConfig.UPDATE_EVENT);
                    }
                    updateEvent.Set();
                }
            }
        }

        /// <summary>
        /// Named shared memory exists only on Windows; elsewhere the map is backed by a file of the
        /// same name under the temp folder, so the overlay process can read it.
        /// </summary>
        private static MemoryMappedFile Open(string name, int size)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                return MemoryMappedFile.CreateOrOpen(name, size);
            }
            var file = new FileStream(Path.Combine(Path.GetTempPath(), name), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            // The file is only grown, never shrunk.
            if (file.Length < size)
            {
                file.SetLength(size);
            }
            return MemoryMappedFile.CreateFromFile(file, null, size, MemoryMappedFileAccess.ReadWrite, HandleInheritability.None, false);
        }
    }
}
