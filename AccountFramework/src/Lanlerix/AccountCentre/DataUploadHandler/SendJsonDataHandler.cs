/*
 * Copies the current anchor's score cells into a per-resource folder and hands that folder to a
 * separate upload process, but only after the server approves the upload. The constructor gets the
 * ScoreStorage and shared-memory singletons and the gid, then starts a background loop that
 * deletes copy and pack folders no longer listed in the upload cache file. Each StartToCopyAsync
 * call runs CopyToLocal. CanUpload asks the server, the cache file is reloaded into _cacheStorage,
 * and a ResourceCacheModel for the anchor is found or created. The cache is then written back, and
 * if the resource folder holds files the record is posted to shared memory and the upload
 * executable is started. The JSON cache file is the state shared between the copy path and the
 * cleanup loop.
 */
using Calabash.AccountCentre.BLL;
using Calabash.AccountCentre.Conf;
using Calabash.AccountCentre.Storage;
using Calabash.Business.DataUpload.Model;
using Calabash.Business.DataUpload.Model.Response;
using Calabash.Business.Score.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;

namespace Calabash.AccountCentre.DataUploadHandler
{
    /// <summary>
    /// 针对Mac的 包含数据处理handler
    /// </summary>
    public class SendJsonDataHandler : IJsonHandler
    {
        #region Attributes
        /// <summary>
        /// 本地Score缓存
        /// </summary>
        private ScoreStorage _scoreStorage;
        /// <summary>
        /// 共享内存数据
        /// </summary>
        private DataUploadShareMemoryModel _shareModel;

        /// <summary>
        /// Upload records loaded from the cache file; replaced from disk on every CopyToLocal call
        /// and written back by WriteResCache.
        /// </summary>
        private ResourceCacheStorage _cacheStorage;
        /// <summary>
        /// Id from Check2, sent in the server check and with each shared-memory message; stays null
        /// if Check2 throws.
        /// </summary>
        private string _gid;
        #endregion


        #region Constructor
        /// <summary>
        /// 数据发送的外联 类做初始化
        /// </summary>
        public SendJsonDataHandler()
        {
            InitStorage();
            InitShareMemory();
            InitGid();
            InitCheckTimeCache();//初始化在制定时间以上的拒绝配置
            // The worker runs its first cleanup right away, so constructing the handler can
            // already delete folders.
            StartDeleteFile();//无效缓存文件删除
        }
        #endregion


        #region Methods
        /// <summary>
        /// 缓存层初始化
        /// </summary>
        void InitStorage()
        {
            _scoreStorage = ScoreStorage.Instance();
        }
        /// <summary>
        /// 共享内存数据初始化
        /// </summary>
        void InitShareMemory()
        {
            if (_shareModel == null)
            {
                _shareModel = DataUploadShareMemoryModel.Instance();
            }
        }
        /// <summary>
        /// 初始化本地所有上传过的数据文件
        /// </summary>
        void InitResourceCache()
        {
            // Reloading from disk each time means the records are whatever the last WriteResCache
            // saved; a null deserialization result falls back to an empty storage, so later steps
            // always have a storage object.
            _cacheStorage = SerializeJson<ResourceCacheStorage>.Instance(FileIO.ReadFromFile(DataUploadConfig.DATAUPLOAD_CAHCE_FILEPATH, false));
            if (_cacheStorage == null)
            {
                _cacheStorage = new ResourceCacheStorage();
            }
        }

        /// <summary>
        /// 初始化-检测时间缓存
        /// </summary>
        /// <returns></returns>
        CheckTimeCacheModel InitCheckTimeCache()
        {
            // Falls back to a new CheckTimeCacheModel when deserialization of the check-time file
            // yields null.
            CheckTimeCacheModel c = SerializeJson<CheckTimeCacheModel>.Instance(FileIO.ReadFromFile(DataUploadConfig.CHECKTIME_CAHCE_FILEPATH, false));
            if (c == null)
            {
                c = new CheckTimeCacheModel();
            }
            return c;
        }
        /// <summary>
        /// 生成Gid
        /// </summary>
        void InitGid()
        {
            // Any exception from Check2 is swallowed, leaving _gid null; string.Format in
            // CanUpload then writes it as an empty value.
            try
            {
                _gid = new Check2().getGuid();
            }
            catch (Exception)
            {
            }

        }
        #endregion

        #region CopyToLocal相关方法
        /// <summary>
        /// 拷贝数据到本地中
        /// </summary>
        void CopyToLocal()
        {
            try
            {
                // GetNewResCacheModel and CopyToLocalDetail read the anchor's name, id and room
                // without further checks, so the copy only proceeds when all of them are present.
                if (_scoreStorage == null || _scoreStorage.Anchor == null || _scoreStorage.Anchor == null || _scoreStorage.Anchor.UniqueRoom == null || string.IsNullOrEmpty(_scoreStorage.Anchor.Name) || string.IsNullOrEmpty(_scoreStorage.Anchor.Id))
                {
                    return;
                }

                // The server check comes before any file work, so a refusal or an unreachable
                // server means nothing is copied, written or sent.
                bool canUpload = CanUpload(_scoreStorage.Anchor.UniqueRoom);
                if (!canUpload)
                {
                    return;
                }

                InitResourceCache();//初始化本地所有上传过的上传记录
                // Looks up this anchor's record in the freshly loaded cache; null means the anchor
                // has no upload record yet.
                ResourceCacheModel resCacheModel = DataUploadBLL.GetResourceCacheModel(_cacheStorage,_scoreStorage.Anchor);
                if (resCacheModel == null)
                {
                    resCacheModel = GetNewResCacheModel();
                    CopyToLocalDetail(resCacheModel);
                }
                else
                {
                    // FailTimes counts calls that found an existing record. Starting from a record
                    // at 0, the next call makes it 1 and reuses the old folder without copying;
                    // the call after makes it 2, drops the record and copies into a new resource
                    // id.
                    resCacheModel.FailTimes += 1;//在录播打开情况下，只要录播开了 就会有产生这个信息，最大为2次
                    if (resCacheModel.FailTimes >= 2 && _cacheStorage != null)
                    {
                        _cacheStorage.RemoveResourceModel(resCacheModel);//删除这个数据
                        resCacheModel = GetNewResCacheModel();
                        CopyToLocalDetail(resCacheModel);//拷贝最新的数据所有的数据到这里来
                    }
                }

                #region 保存本地缓存
                // Written even when nothing was copied, so a raised FailTimes or a new record
                // survives the next reload.
                WriteResCache();//保存本地缓存
                #endregion

                //找出文件所有文件 如果没有文件的话 就不需要其他操作余下操作了
                List<FileInfo> fileInfoList = FileIO.ListAllFiles(Path.Combine(StorageConfig.SCORE_COPY_DATA_DIRECTORY, resCacheModel.ResourceID));
                // No files under this resource id means nothing to upload, so neither shared
                // memory nor the process is touched.
                if (fileInfoList == null || fileInfoList.Count == 0)
                {
                    return;
                }

                // Shared memory is written first, then the upload executable is started by name.
                DataUploadBLL.SendTextContent(_shareModel.sendCellShare, resCacheModel, _gid);//发送消息到共享内存
                //启动webservice上传进程
                DataUploadBLL.StartupProcessByName(DataUploadConfig.DATAUPLOAD_FILE_DIRECTORY, DataUploadConfig.DATAUPLOAD_EXE_NAME, DataUploadConfig.DATAUPLOAD_PROCESS_NAME, 5);
            }
            catch (Exception ex)
            {
                // Any failure in the copy path is only printed to the console; the caller gets no
                // signal.
                Console.WriteLine(ex.ToString());
            }
        }
        /// <summary>
        /// 获取新的获緩存上傳對象
        /// </summary>
        /// <returns></returns>
        ResourceCacheModel GetNewResCacheModel()
        {
            // Fills a record from the anchor and the stored token, with the current second stamp
            // and TokenOutOfDate false.
            ResourceCacheModel resCacheModel = new ResourceCacheModel()
                      {
                          AnchorName = _scoreStorage.Anchor.Name,
                          AnchorID = _scoreStorage.Anchor.Id,
                          PlatformID = _scoreStorage.Anchor.UniqueRoom.PlatformId,
                          RoomName = _scoreStorage.Anchor.UniqueRoom.RoomName,
                          SecondStamp = DateTimeBLL.CurrentSecondStamp(),
                          Token = _scoreStorage.Token,
                          TokenOutOfDate = false
                      };
            // The resource id must be set before the record is added and before CopyToLocalDetail
            // names its folder after it.
            resCacheModel.SetResourceID();//产生资源号 设置到本体里头去
            if (_cacheStorage != null)
            {
                // Adding here is what puts the new record into the file on the following
                // WriteResCache.
                _cacheStorage.AddResourceModel(resCacheModel);//添加数据
            }
            return resCacheModel;
        }
        /// <summary>
        /// 执行拷贝到新文件夹再拷贝的动作
        /// </summary>
        /// <param name="cacheModel"></param>
        /// <returns></returns>
        void CopyToLocalDetail(ResourceCacheModel cacheModel)
        {
            // A null model copies nothing.
            if (cacheModel == null)
            {
                return;
            }
            //产生新的随机字符串 第一次 文件夹必定存在	或则 token时效性变化了	
            string folderPath = FileBLL.GetDataUploadCopyFolder(cacheModel.ResourceID);
            UniqueRoom curUniqueRoom = _scoreStorage.Anchor.UniqueRoom;
            // count advances for every cell with fans, not only cells of the current room, so file
            // names keep each cell's position among those cells. Example: cells for rooms A, B, A,
            // all with fans, and current room A give files 0 and 2.
            int count = 0;
            foreach (ScoreCell cell in _scoreStorage.Set)
            {
                // Cells that are null, lack an anchor or room, or have no fans are skipped and do
                // not advance count.
                if (cell != null && cell.Anchor != null && cell.Anchor.UniqueRoom != null && cell.FansAccounts != null && cell.FansAccounts.Count != 0)
                {
                    //第一次 文件夹必定存在 或则 token时效性变化了
                    if (cell.Anchor.UniqueRoom.Equals(curUniqueRoom))
                    {
                        string jsonCell = cell.ToJson(cell);
                        string filePath = Path.Combine(folderPath, count.ToString());
                        FileIO.Write2File(filePath, jsonCell, false);//将Cell输出到此文本文件中
                    }
                    count++;
                }
            }
        }
        /// <summary>
        /// 写本地文件
        /// </summary>
        void WriteResCache()
        {
            if (_cacheStorage == null)
            {
                return;
            }
            // The score directory is created before the cache file is written.
            DirectoryBLL.CreateFolder(StorageConfig.SCORE_FILE_DIRECTORY, FileAttributes.Normal);
            FileIO.Write2File(DataUploadConfig.DATAUPLOAD_CAHCE_FILEPATH, SerializeJson<ResourceCacheStorage>.ConvertJson(_cacheStorage), false);
        }
        /// <summary>
        /// 通過異步請求看是否允許上傳
        /// </summary>
        /// <param name="room"></param>
        /// <returns>true可以上传 false不可以上传</returns>
        bool CanUpload(UniqueRoom room)
        {
            // A room without platform id or room name is refused without contacting the server.
            if (room == null || string.IsNullOrEmpty(room.PlatformId) || string.IsNullOrEmpty(room.RoomName))
            {
                return false;
            }

            int allSleepTime = DataUploadBLL.GetCheckSleepTime();//获取统计时间差

            // The tag is built from the gid, platform id and room name and sent as the tag
            // parameter.
            string tag = DataUploadBLL.GetTag(_gid, room.PlatformId, room.RoomName);//tag信息确定
            string param = string.Format("gid={0}&clientid={1}&type={2}&tag={3}", this._gid, DataUploadConfig.CLIENT_ID, DataUploadConfig.TYPE, tag);
            string url = string.Format("{0}?{1}", DataUploadConfig.DATA_UPLOAD_CHECK, param);

            // Blocking GET with 15000 passed as the wait argument; a response or Data that
            // deserializes to null is treated as a refusal.
            string resString = Network.HttpGetConnectToServer(url, 15000);
            CheckResponse checkResponse = SerializeJson<CheckResponse>.Instance(resString);
            if (checkResponse == null || checkResponse.Data == null)
            {
                return false;//服务器暂时连接不到
            }
            // A server time of 0 allows the upload at once; any other value is compared with the
            // local sleep time by CanCheckSuccessByTime.
            if (checkResponse.Data.Time.Equals(0))
            {
                return true;
            }
            return DataUploadBLL.CanCheckSuccessByTime(allSleepTime, checkResponse.Data.Time);
        }
        #endregion

        #region StartDeleteFile相关方法
        /// <summary>
        /// 清理无效文件
        /// </summary>
        void DeleteUseLessFile()
        {
            try
            {
                //首先获取本地数据  遍历 删除
                IList<string> copyDataFolders = new List<string>();
                // A folder is kept when its path contains a resource id listed in the cache file;
                // only the first such folder per record is kept in each list, and every folder
                // left over is deleted.
                string copyDataFolder = StorageConfig.SCORE_COPY_DATA_DIRECTORY;
                FileIO.GetAllSubFolder(copyDataFolder, ref copyDataFolders);

                IList<string> packDataFolders = new List<string>();
                string packDataFolder = StorageConfig.SCORE_PACK_DATA_DIRECTORY;
                FileIO.GetAllSubFolder(packDataFolder, ref packDataFolders);


                //本地总文件夹
                ResourceCacheStorage storageList = SerializeJson<ResourceCacheStorage>.Instance(FileIO.ReadFromFile(DataUploadConfig.DATAUPLOAD_CAHCE_FILEPATH, false));
                // If the cache file yields no list, no folder is spared and every copy and pack
                // subfolder is deleted.
                if (storageList != null && storageList.resourceCacheList != null)
                {
                    for (int i = 0; i < storageList.resourceCacheList.Count; i++)
                    {
                        ResourceCacheModel model = storageList.resourceCacheList[i];

                        //copyDataFolders 过滤到需要开放的信息
                        for (int z = 0; z < copyDataFolders.Count; z++)
                        {
                            // Contains is a substring match, so an id that appears anywhere in a
                            // longer path also counts; the break stops at the first match, right
                            // after Remove shifts the list.
                            if (copyDataFolders[z].Contains(model.ResourceID))
                            {
                                copyDataFolders.Remove(copyDataFolders[z]);
                                break;
                            }
                        }
                        //packDataFolders 过滤到需要开放的信息
                        for (int z = 0; z < packDataFolders.Count; z++)
                        {
                            if (packDataFolders[z].Contains(model.ResourceID))
                            {
                                packDataFolders.Remove(packDataFolders[z]);
                                break;
                            }
                        }
                    }
                }

                // Deletion starts only after both lists have been filtered against every record.
                for (int i = 0; i < copyDataFolders.Count; i++)
                {
                    FileIO.DeleteDirectory(copyDataFolders[i]);
                }
                for (int i = 0; i < packDataFolders.Count; i++)
                {
                    FileIO.DeleteDirectory(packDataFolders[i]);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 开始进行 缓存无用文件删除功能
        /// </summary>
        void StartDeleteFile()
        {
            try
            {
                // One minute per sleep; the inner loop sleeps 120 times, so cleanup runs every two
                // hours.
                int cellDeleteSleepTime = 1 * 60 * 1000;
                BackgroundWorker bw = new BackgroundWorker();
                bw.DoWork += new DoWorkEventHandler((o, e) =>
                {
                    while (true)
                    {

                        // Cleanup runs before the first sleep, so it happens once as soon as the
                        // worker starts.
                        DeleteUseLessFile();//这个删除操作 每隔两小时执行一次
                        for (int i = 0; i < 2 * 60; i++)
                        {
                            Thread.Sleep(cellDeleteSleepTime);
                        }
                    }
                });
                // The worker loops forever on a background thread and is not cancelled anywhere in
                // this class.
                bw.RunWorkerAsync();
            }
            catch
            {

            }
        }
        #endregion


        #region HandlerSendJsonData相关方法
        /// <summary>
        /// 发送数据 Json
        /// </summary>
        /// <remarks>发送数据 本质是拷贝数据开启上传服务 生成一个拷贝的数据</remarks>        
        public void StartToCopyAsync()
        {
            //数据发送软解鎖
            CopyToLocal();
        }
        #endregion
    }
}
