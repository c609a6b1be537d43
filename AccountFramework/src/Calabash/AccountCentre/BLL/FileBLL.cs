/*
 * Maps a room to score folders under configured root directories, naming each folder from the
 * room's hash code and creating it on demand. Each room keeps ten numbered score files, index 0 to
 * 9 plus the suffix from Encrypt.TEXT; these files are created here and later read back into the
 * score storage singletons, one cell per file. The import variant reads the same ten names from a
 * folder the caller supplies. Data-upload folders sit under a second root, either per room with a
 * fixed prefix or per resource ID.
 */
using Calabash.AccountCentre.Conf;
using Calabash.AccountCentre.Storage;
using Calabash.Business.Score.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using System;
using System.IO;

namespace Calabash.AccountCentre.BLL
{
    public class FileBLL
    {
        /// <summary>
        /// 获取积分存储目录，如果不存在则创建
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static string GetScoreFolder(Calabash.Tools.Model.Protocol.UniqueRoom room)
        {
            if (room == null) return string.Empty;
            // The folder name is the decimal text of room.GetHashCode(), so two rooms share a
            // folder exactly when their hash codes match.
            string folder = Path.Combine(StorageConfig.SCORE_FILE_DIRECTORY, Convert.ToString(room.GetHashCode()));
            try
            {
                // A failure to check or create the folder returns empty instead of throwing.
                if (!FileIO.ExistFolder(folder))
                {
                    FileIO.CreateFolder(folder);
                }
                return folder;
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// 获取积分文件，如果不存在则创建
        /// </summary>
        /// <param name="room"></param>
        public static void GetScoreFile(Calabash.Tools.Model.Protocol.UniqueRoom room)
        {
            try
            {
                // The folder is looked up again on every pass; if it comes back empty,
                // Path.Combine yields the bare file name, resolved against the working directory.
                for (int i = 0; i < 10; i++)
                {
                    string folder = GetScoreFolder(room);
                    string fileName = string.Format("{0}{1}", i.ToString(), Encrypt.TEXT(".Json"));
                    string filePath = Path.Combine(folder, fileName);
                    // Existing files are left untouched, so calling this again keeps earlier
                    // scores.
                    if (!FileIO.ExistFile(filePath))
                    {
                        FileIO.CreateFile(filePath);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 获取积分数据
        /// </summary>
        /// <param name="anchor"></param>
        public static ScoreStorage GetScoreStorage(Anchor anchor)
        {
            ScoreStorage scoreStorage = ScoreStorage.Instance();
            try
            {
                    // A null anchor throws at anchor.UniqueRoom inside the try and ends in the
                    // catch below.
                    for (int i = 0; i < 10; i++)
                    {
                        string folder = GetScoreFolder(anchor.UniqueRoom);
                        string fileName = string.Format("{0}{1}", i.ToString(), Encrypt.TEXT(".Json"));
                        string filePath = Path.Combine(folder, fileName);
                        string scoreValue = FileIO.ReadFromFile(filePath, false);
                        // Each file path identifies one cell; the file text is handed over with
                        // the anchor so the storage can find or build the matching cell.
                        ScoreCell scoreCell = scoreStorage.FindScoreCell(filePath, anchor, scoreValue);
                        if (scoreCell.Anchor == null) { scoreCell.Anchor = anchor; }
                    }
                // The storage carries the anchor of the latest user change: the data upload copies
                // that room.
                scoreStorage.Anchor = anchor;
                AccountCentrer.Instance().ScoreCentre.AddAnchor(anchor);
                return  scoreStorage;
            }
            catch (Exception)
            {
                return ScoreStorage.Instance();
            }
        }

        /// <summary>
        /// 获取积分导入数据
        /// </summary>
        /// <param name="anchor"></param>
        public static ScoreImportStorage GetScoreImportStorage(Anchor anchor, string path)
        {
            ScoreImportStorage scoreStorage = ScoreImportStorage.Instance();
            try
            { 
                    // Reads from the given path as is, without creating it, so missing files reach
                    // FileIO.ReadFromFile.
                    for (int i = 0; i < 10; i++)
                    {
                        string fileName = string.Format("{0}{1}", i.ToString(), Encrypt.TEXT(".Json"));
                        string filePath = Path.Combine(path, fileName);
                        string scoreValue = FileIO.ReadFromFile(filePath, false);
                        ScoreCell scoreCell = scoreStorage.FindScoreCell(filePath, anchor, scoreValue);
                        if (scoreCell.Anchor == null) { scoreCell.Anchor = anchor; }
                        // Set on every pass, so after the loop the storage holds the anchor of the
                        // cell for file 9.
                        scoreStorage.Anchor = scoreCell.Anchor;
                    }
                return scoreStorage;
            }
            catch (Exception)
            {
                return ScoreImportStorage.Instance();
            }
        }

        /// <summary>
        /// 获取资源数据上报目录
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        public static string GetDataUploadFolder(Calabash.Tools.Model.Protocol.UniqueRoom room)
        {
            if (room == null) return string.Empty;
            // The prefix keeps per-room folders apart from the resource-ID folders created under
            // the same root.
            string folder = Path.Combine(StorageConfig.SCORE_COPY_DATA_DIRECTORY, string.Format("DataUpload_{0}", Convert.ToString(room.GetHashCode())));
            try
            {
                if (!FileIO.ExistFolder(folder))
                {
                    FileIO.CreateFolder(folder);
                }
                return folder;
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// 获取资源数据上报复制目录
        /// </summary>
        /// <param name="resouceID"></param>
        /// <returns></returns>
        public static string GetDataUploadCopyFolder(string resouceID)
        {
            // A null or empty resouceID formats to an empty string, so the returned folder is the
            // root itself.
            string folder = Path.Combine(StorageConfig.SCORE_COPY_DATA_DIRECTORY, string.Format("{0}", resouceID));
            try
            {
                if (!FileIO.ExistFolder(folder))
                {
                    FileIO.CreateFolder(folder);
                }
                return folder;
            }
            catch { return string.Empty; }
        }
    }
}
