using System.Collections.Generic;
using System.IO;
using Calabash.Business.DataUpload.Model.Response;
using CalabashShare;
using CalabashTools;

namespace DataUpload
{
    /// <summary>
    /// One upload pass, started by the program's window: reads the record AccountFramework left in
    /// the "Data2SH" shared memory and posts each score file it copied for that resource.
    /// </summary>
    public class UploadBLL
    {
        /// <summary>
        /// Returns how many files the server answered; stops at the first file with no answer.
        /// </summary>
        public static int Start()
        {
            ShareMemory shareMemory = ShareBLL.GenerateShareMemory(DataConfig.CELL_SHARE_MEMORY_NAME, DataConfig.BUF_SIZE);
            string resid = HandlerBLL.GetResourceID(shareMemory);
            // An empty resource ID means there is nothing to upload, so the pass ends with zero
            // files sent.
            if (string.IsNullOrEmpty(resid))
            {
                return 0;
            }
            string gid = HandlerBLL.GetGid(shareMemory);
            string tag = HandlerBLL.GetTag(gid, HandlerBLL.GetPlatformId(shareMemory), HandlerBLL.GetRoom(shareMemory));
            List<FileInfo> files = FileIO.ListAllFiles(HandlerBLL.GetDataUploadCopyFolder(resid));
            int sent = 0;
            // A null file list counts as no files.
            for (int i = 0; files != null && i < files.Count; i++)
            {
                // Each request carries its 1-based position and the total count, e.g. the third of
                // five files is sent as 3 and 5.
                UploadResponse rs = HandlerBLL.DataUploadRequest(gid, FileIO.ReadFromFile(files[i].FullName), resid, i + 1, files.Count, tag);
                if (rs == null)
                {
                    break;
                }
                sent++;
            }
            return sent;
        }
    }
}
