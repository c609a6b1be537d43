/*
 * Sends incoming danmu to three desktop list windows, one per display setting, and keeps each
 * window's content up to date on the UI thread. The distribution event hands each item to
 * HandleDanmu. HandleDanmu gives every setting whose type list contains the item's type its own
 * copy, stored in that setting's needShowList. A background loop queues a DanmuCore pass on the
 * dispatcher every 50 ms. Each pass pushes unread items to the window and, for timed settings,
 * removes expired ones. Both sides take one static semaphore, so filling the lists and rendering
 * them never run at the same time.
 */
using CalabashTools;
using Calabash.Platform.Model;
using DanmuPro.Distribute;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Media.Animation;

namespace DanmuPro.EventHandler
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// Each instance subscribes to the main window's event, opens three windows of its own and
    /// starts its own render loop. The semaphore is static and so is shared by every instance.
    /// </summary>
    public class DeskdalneLorListHandler
    {
        #region 自定义类型

        //定义一个信号量，用于和同步处理列表
        private static Semaphore semaphore = new Semaphore(1, 1);

        //定义最大的显示弹幕数
        private int MaxShowListCount = 500;

        //定义最大的缓存弹幕数
        private int MaxCacheQueueCount = 1000;

        //定义缓存队列
        private Queue<ShowItem> cacheQueue = new Queue<ShowItem>();

        //定义弹幕显示字典，每种展示配置各占据一个Key
        private Dictionary<DanmuSettingModel, DanmuShowModel> danmuDic = new Dictionary<DanmuSettingModel, DanmuShowModel>();

        #endregion

        #region 构造函数

        public DeskdalneLorListHandler()
        {
            MainWindow.mainWindow.OnDeskdalneLorListDistribute += MainWindow_OnDeskdalneLorListDistribute;
            InitDanmuDic();
            // The render loop starts last so that danmuDic is fully built before any DanmuCore
            // pass enumerates it. Adding to a Dictionary while it is being enumerated would throw.
            StartDanmuCore();
        }

        #endregion

        #region 初始化弹幕配置字典
        /// <summary>
        /// 初始化弹幕配置字典
        /// </summary>
        private void InitDanmuDic()
        {
            //1、桌面端普通弹幕模式
            DanmuSettingModel setting1 = new DanmuSettingModel(new List<ShowItem.Type> {
                ShowItem.Type.Report,
                ShowItem.Type.Error,
                ShowItem.Type.Chat,
                ShowItem.Type.Gift,
            });
            // In mode 0, DanmuCore never expires items, so they stay until HandleDanmu trims the
            // list. The default showTime of 10 is not read in this mode.
            setting1.showMode = 0;
            DanmuShowModel showModel1 = new DanmuShowModel();
            // DanmuSettingModel does not override Equals or GetHashCode, so keys are compared by
            // reference and each setting object is its own entry.
            danmuDic.Add(setting1, showModel1);

            //2、桌面端聊天弹幕模式
            DanmuSettingModel setting2 = new DanmuSettingModel(new List<ShowItem.Type> {
                 ShowItem.Type.Chat,
            });
            setting2.showMode = 1;
            // In mode 1, DanmuCore drops a chat item once more than 5 has passed, measured by
            // CurrentSecondStamp, since the item was first shown.
            setting2.showTime = 5;
            DanmuShowModel showModel2 = new DanmuShowModel();
            danmuDic.Add(setting2, showModel2);

            //3、桌面端礼物弹幕模式
            DanmuSettingModel setting3 = new DanmuSettingModel(new List<ShowItem.Type> {
                 ShowItem.Type.Gift,
            });
            setting3.showMode = 1;
            // Gift items stay twice as long as chat items before they expire.
            setting3.showTime = 10;
            DanmuShowModel showModel3 = new DanmuShowModel();
            danmuDic.Add(setting3, showModel3);
        }

        #endregion

        #region 消息分发回调
        /// <summary>
        /// 消息分发回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_OnDeskdalneLorListDistribute(object sender, DanmuMessageEventArgs e)
        {
            // A null or empty batch is ignored, and null items inside a batch are skipped one by
            // one.
            if (e == null||e.danmus==null||e.danmus.Count==0) return;
            foreach (var item in e.danmus)
            {
                if(item!=null)
                 HandleDanmu(item);
            }
        }

        #endregion

        #region 弹幕处理过程

        /// <summary>
        /// 弹幕处理过程
        /// </summary>
        /// <param name="showItem"></param>
        private void HandleDanmu(ShowItem showItem)
        {
            if (showItem == null) return;
            // Waits until no DanmuCore pass is running, so needShowList is not added to or trimmed
            // while a render pass walks it.
            semaphore.WaitOne();
            foreach (var item in danmuDic)
            {
                var setting = item.Key;
                var danmuShowModel = item.Value;
                //该配置需要展示此类型的弹幕
                if (setting.showTypes.IndexOf(showItem.type) !=-1)
                {
                    // Each matching setting gets its own copy, because DanmuCore sets
                    // isDesktopModeRead and the timestamp on each item. With one shared instance,
                    // the second setting would see the item as already read. A chat item matches
                    // settings 1 and 2, so it produces two copies.
                    ShowItem newItem = GetNewItem(showItem);
                    if (newItem != null) 
                    {
                        // DanmuCore also locks this same show model object while it removes
                        // expired items.
                        lock (danmuShowModel) 
                        {
                            //添加至弹幕展示列表，等待呈现
                            danmuShowModel.needShowList.Add(newItem);
                            //如果弹幕已经超出了指定的最大数量，则需要删除前面一部分弹幕
                            if (danmuShowModel.needShowList.Count > MaxShowListCount)
                            {
                                // The check fires when the count reaches 501. Removing the oldest
                                // 200 leaves 301, so the next trim comes after 200 more adds.
                                danmuShowModel.needShowList.RemoveRange(0, 200);
                            }
                        }
                    }
                }
            }
            semaphore.Release();
        }

        /// <summary>
        /// 根据弹幕复制弹幕基本信息
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ShowItem GetNewItem(ShowItem item)
        {
            if (item == null) return null;
            // Copies the item field by field. danmu and message are assigned, not cloned, so every
            // copy shares those objects with the original.
            return new ShowItem()
            {
                index = item.index,
                type = item.type,
                danmu = item.danmu,
                message = item.message,
                showTimeStampDesktopMode = item.showTimeStampDesktopMode,
                showTimeStampOBSMode = item.showTimeStampOBSMode,
                showTimeStampFullScreenMode = item.showTimeStampFullScreenMode,
                isDesktopModeRead = item.isDesktopModeRead,
                isOBSModeRead = item.isOBSModeRead,
                isFullScreenModeRead = item.isFullScreenModeRead,
            };
        }

        #endregion

        #region 弹幕展示核心管理器

        /// <summary>
        /// 启动弹幕管理器
        /// </summary>
        private void StartDanmuCore()
        {
            // The worker thread only schedules work. The pass itself runs on the WPF dispatcher,
            // because it touches window controls, and those must be used from the UI thread.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (e1, v1) =>
            {
                try
                {
                    while (true)
                    {
                        // BeginInvoke returns at once. If the UI thread falls behind, the queued
                        // passes run one after another, each waiting for the semaphore in turn.
                        System.Windows.Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                            new ThreadStart(() =>
                            {
                                // The semaphore is taken on the UI thread, so while HandleDanmu
                                // holds it, the UI thread waits until that item has been added.
                                semaphore.WaitOne();
                                DanmuCore();
                                semaphore.Release();
                            }));
                        Thread.Sleep(50);
                    }
                }
                catch (Exception ex)
                {
                    // Only an exception thrown by the loop itself ends it. An exception inside a
                    // dispatched pass is raised on the UI thread, not here.
                    Console.WriteLine("---StartDanmuCore:" + ex.Message);
                }
            };
            bw.RunWorkerAsync();
        }

        #endregion

        #region 弹幕展现核心算法
        /// <summary>
        /// 弹幕展现核心算法
        /// </summary>
        private void DanmuCore()
        {
            int count = 0;
            // This is called only from the dispatcher callback, with the semaphore held.
            foreach (var item in danmuDic)
            {
                var setting = item.Key;
                var showModel = item.Value;
                count++;
                int deleteNum = 0;
                // New items are gathered first and added to the panel only after the whole list
                // has been walked.
                List<ShowItem> readyToAddList = new List<ShowItem>();
                for (int i = 0; i<showModel.needShowList.Count; i++)
                {
                    var show = showModel.needShowList[i];
                    // Items that are already rendered are only checked for expiry. New items are
                    // collected and marked read with the current stamp, which starts their
                    // showTime countdown.
                    if (show.isDesktopModeRead)
                    {
                        if (setting.showMode == 1)
                        {
                            // Example with setting 2: an item first shown at stamp 100 is removed
                            // on the first pass where the stamp is 106 or more, since 106 − 100 >
                            // 5.
                            if (DateTimeBLL.CurrentSecondStamp()- show.showTimeStampDesktopMode > setting.showTime)
                            {
                                deleteNum++;
                                lock(showModel)
                                {
                                    showModel.needShowList.Remove(show);
                                }
                            }
                        }
                    }
                    else
                    {
                        readyToAddList.Add(show);
                        show.isDesktopModeRead = true;
                        show.showTimeStampDesktopMode = DateTimeBLL.CurrentSecondStamp();
                    }
                }
                // The panel is told how many items to drop, not which ones. Removal happens before
                // the new items are added.
                showModel.danmuListWindow.DeledteFromPanel(deleteNum);
                foreach (var item1 in readyToAddList)
                {
                    showModel.danmuListWindow.AddToPanel(item1);
                }
            }
        }

        #endregion

        #region 推送到缓存队列
        /// <summary>
        /// 推送到缓存队列
        /// </summary>
        /// <param name="showItem"></param>
        public void PushCacheQueue(ShowItem showItem)
        {
            try
            {
                // A full queue drops its oldest entry first, so at 1000 items one is dequeued and
                // the count stays at 1000.
                if (cacheQueue.Count >= MaxCacheQueueCount)
                {
                    cacheQueue.Dequeue();
                }
                cacheQueue.Enqueue(showItem);
            }
            catch(Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.ERROR);
            }
           
        }
        #endregion
    }

    #region 弹幕设置及展示结构体

    /// <summary>
    /// 弹幕设置
    /// </summary>
    public class DanmuSettingModel
    {
        //展现弹幕类型
        public List<ShowItem.Type> showTypes;
        //展现模式，0源源不断，1-展现一段时间间隔展示
        public int showMode;
        //展现时间间隔
        public int showTime=10;

        public DanmuSettingModel(List<ShowItem.Type> types)
        {
            // The type list is kept by reference, not copied. HandleDanmu matches item types
            // against it with IndexOf.
            showTypes = types;
        }
    }

    /// <summary>
    /// 弹幕展示
    /// </summary>
    public class DanmuShowModel
    {
        //等待展示的弹幕列表
        public List<ShowItem> needShowList;

        //弹幕展现载体
        public DanmuListWindow danmuListWindow;

        public DanmuShowModel()
        {
            needShowList = new List<ShowItem>();
            danmuListWindow = new DanmuListWindow();
            // Building a show model opens its window at once, so each new DanmuShowModel puts one
            // more window on screen.
            danmuListWindow.Show();
        }
    }
    #endregion
}
