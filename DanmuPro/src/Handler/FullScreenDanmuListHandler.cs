/*
 * Keeps one panel per configured full-screen list, filters each incoming live-room item separately
 * for every panel, and feeds an overlay capture client that draws each panel as a block.
 * OnDanmuListReceive applies settings first, then runs every item through the type-specific filter
 * and queues a copy on each accepting panel. StartFullScreenDanmuList builds panels from
 * settings.ini, sends one new block per panel and starts a worker that sleeps 50 ms between
 * passes, formats unread copies into lines and, once a second, sends four info rows. Block ids
 * arrive later through OnCatureRespReceive, keyed by panel Guid. One single-slot semaphore
 * serializes receiving, the worker pass and panel init, add, remove and clear.
 */
using CalabashFont;
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;
using static DanmuPro.Model.FullScreenSettingModel;
using NoticeMenu = DanmuPro.Model.FullScreenSettingModel.ItemFullScreenListSetting.ShowItem.Function.Notice;
using DanmuPro.Model.Storage;
using DanmuPro.ViewBLL;
using Newtonsoft.Json;
using System;
using System.Windows.Media;
using Calabash.Platform.Model;
using Calabash.Protocol.GameCapture.PluginDTO;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Windows;

namespace DanmuPro.Handler
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// 全屏弹幕列表处理线程
    /// </summary>
    public class FullScreenDanmuListHandler
    {
        /// <summary>
        /// Shared ClientProxy taken once in the constructor. It carries every outgoing new block,
        /// line, update, position and delete message, and it supplies the title-level flags and the
        /// grade data used by the filters and formatters.
        /// </summary>
        private ClientProxy _clientProxy;
        // 最大maxLine弹幕框
        public static readonly int ADD_LINE = 5;
        /// <summary>
        /// Upper bound for one panel's needShowList. The worker marks items read but never removes
        /// them, so this cap, checked in HandleDanmu after each add, is what keeps a queue from
        /// growing: at 101 entries the oldest 50 are dropped and 51 remain.
        /// </summary>
        private const int MAX_SHOWLIST_COUNT = 100;

        //弹幕显示队列
        internal List<FullScreenDanmuShowModel> danmuShowList = new List<FullScreenDanmuShowModel>();

        //弹幕弹出框的block标识
        private Dictionary<string, string> blockList = new Dictionary<string, string>();

        /// <summary>
        /// Initial and maximum count 1, so it acts as a mutual-exclusion lock with no timeout on
        /// WaitOne. It is not reentrant: a method holding it must not call another method that
        /// waits on it. GetFullScreenBlock and the filters, which run while it is held, take no
        /// lock of their own.
        /// </summary>
        private Semaphore semaphore = new Semaphore(1, 1);

        public FullScreenDanmuListHandler()
        {
            // Only the proxy is captured here; panels and the worker thread are not set up until
            // StartFullScreenDanmuList runs.
            _clientProxy = ClientProxy.Instance();
        }
        private void InitCaptureClient()
        {
        }

        /// <summary>
        /// 处理全屏数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_OnFullScreenDanmuListDistribute(object sender, FullScreenDanmuMessageEventArgs e)
        {
            // Same flow as OnDanmuListReceive: a null event is ignored, and settings are applied
            // before items so the items of this batch are filtered with the new settings.
            if (e == null)
            {
                return;
            }
            try
            {
                if (e.fullScreenListSetting != null && e.fullScreenListSetting.list != null && e.fullScreenListSetting.list.Count != 0)
                {
                    HandleSetting(e.fullScreenListSetting);
                }
                if (e.danmus != null && e.danmus.Count != 0)
                {
                    foreach (ShowItem item in e.danmus)
                    {
                        if (item != null)
                        {
                            HandleDanmu(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the stack trace goes to the console alone.
                Log.Write(ex.Message, Log.LogType.Error);
                Console.WriteLine("--------------OnFullScreenDanmuListDistribute:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Entry point for a received batch. Settings and items may arrive together or separately;
        /// either part is skipped when null or empty, and a null event does nothing at all.
        /// </summary>
        internal void OnDanmuListReceive(FullScreenDanmuMessageEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            try
            {
                // Settings go first so that every item of the same batch passes the filters with
                // the updated panel settings. HandleSetting takes and frees the semaphore itself,
                // before any item is handled.
                if (e.fullScreenListSetting != null && e.fullScreenListSetting.list != null && e.fullScreenListSetting.list.Count != 0)
                {
                    HandleSetting(e.fullScreenListSetting);
                }
                if (e.danmus != null && e.danmus.Count != 0)
                {
                    // Each item gets its own HandleDanmu call, which takes the semaphore once per
                    // item, so a worker pass can run between two items of one batch and send the
                    // first before the second is queued. Null entries are skipped.
                    foreach (ShowItem item in e.danmus)
                    {
                        if (item != null)
                        {
                            // An exception thrown inside HandleDanmu leaves this loop, so the
                            // remaining items of the batch are not queued on any panel; the catch
                            // below only logs it.
                            HandleDanmu(item);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, Log.LogType.Error);
                // The console line carries the stack trace that the log entry above does not.
                Console.WriteLine("--------------OnFullScreenDanmuListReceive:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Handles the capture client's reply to a new block setting by binding the returned bid to
        /// the panel whose Guid was sent as dataCategory. A null event or a null config is ignored.
        /// </summary>
        internal void OnCatureRespReceive(CaptureRespEventArgs e)
        {
            if (e == null || e.config == null)
            {
                return;
            }
            // Records which overlay block id belongs to which panel, keyed by the panel Guid sent
            // as dataCategory. A later reply for the same category replaces the earlier id.
            blockList[e.config.dataCategory] = e.config.bid;
            // The bid is also copied into each matching model's own BlockSetting, because
            // RemoveDanmuModel deletes by that field and the cutoff-line update in the worker
            // resends that object; the blockList entry alone would not reach them.
            for (int i = 0; i < danmuShowList.Count; i++)
            {
                BlockSetting blockSetting = danmuShowList[i].blockSetting;
                // dataCategory was set to the panel Guid when the block was built, so this matches
                // the same panels that blockList is keyed by.
                if (blockSetting.dataCategory.Equals(e.config.dataCategory))
                {
                    blockSetting.bid = e.config.bid;
                }
            }
        }

        /// <summary>
        /// 处理设置
        /// </summary>
        /// <param name="fullScreenListSetting"></param>
        private void HandleSetting(ItemFullScreenListSetting fullScreenListSetting)
        {
            // Holds the semaphore for the whole batch of settings. Each incoming ShowItem replaces
            // the setting of the panel with the same Guid; a Guid with no panel is ignored, so new
            // panels only come from AddNewDanmuModel or InitDanmuShowList.
            semaphore.WaitOne();
            try
            {
                foreach (ItemFullScreenListSetting.ShowItem showItem in fullScreenListSetting.list)
                {
                    // One linear search per incoming setting; with several panels and several
                    // settings the cost is their product, all while the lock is held.
                    int index = IndexOfSetting(showItem.Guid);
                    if (index != -1)
                    {
                        // Only the setting reference is swapped; the panel's BlockSetting stays as
                        // built. Filters, line formats, line colors and info switches are read
                        // from this setting at use time and take effect for the next item or pass,
                        // while block size, font and background are not resent from here.
                        danmuShowList[index].fullScreenSetting = showItem;
                    }
                }
            }
            catch (Exception ex)
            {
                // Caught here so the release below still runs; an error stops the remaining
                // settings of this batch from being applied, and those already swapped stay.
                Log.Write(ex.Message, Log.LogType.Error);
                Console.WriteLine("------OnFullScreenHandleSetting:" + ex.Message);
            }
            semaphore.Release();
        }

        /// <summary>
        /// Linear search for the first panel whose setting Guid equals the given one; returns -1
        /// when none matches, including on an empty panel list. Called while HandleSetting holds
        /// the semaphore.
        /// </summary>
        private int IndexOfSetting(string guid)
        {
            int index = -1;
            for (int j = 0; j < danmuShowList.Count; j++)
            {
                if (danmuShowList[j].fullScreenSetting.Guid.Equals(guid))
                {
                    index = j;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// 处理弹幕
        /// </summary>
        /// <param name="showItem"></param>
        private void HandleDanmu(ShowItem showItem)
        {
            //线程同步
            semaphore.WaitOne();
            // The finally releases the semaphore even when a filter or cast throws; the exception
            // itself still propagates to the caller, which logs it and stops the batch.
            try
            {
            //遍历弹幕显示类
            for (int i = 0; i < danmuShowList.Count; i++)
            {
                FullScreenDanmuShowModel danmuShowModel = danmuShowList[i];
                ItemFullScreenListSetting.ShowItem.Function funcSetting = danmuShowModel.fullScreenSetting.FunctSetting;
                // Starts as shown, so an item whose type matches none of the branches below passes
                // unfiltered unless the panel is stopped.
                bool needShow = true;
                // All four notice-like types share one filter; Normal and Notice are both gated by
                // the same info switch inside FilterNotice.
                if (showItem.type == ShowItem.Type.Normal
                    || showItem.type == ShowItem.Type.Error || showItem.type == ShowItem.Type.Warning
                    || showItem.type == ShowItem.Type.Notice)
                {
                    //过滤通知
                    NoticeMenu noticeMenu = funcSetting.NoticeSetting;
                    needShow = FilterNotice(showItem, noticeMenu);
                }
                else if (showItem.type == ShowItem.Type.Chat)
                {
                    // showItem.danmu is held as a UserDanmu and narrowed with an as-cast, which
                    // gives null for another type. With the chat menu on, FilterChat reads
                    // chat.FromUser and chat.Text, so a null there throws and the caller skips the
                    // rest of the batch.
                    ChatMessage chat = showItem.danmu as ChatMessage;
                    //过滤
                    needShow = FilterChat(chat, funcSetting);
                }
                else if (showItem.type == ShowItem.Type.Gift)
                {
                    // Narrowed the same way; FilterGift reads gift.FromUser and, for paid gifts,
                    // looks up prices through GiftBLL.
                    SendGiftMessage gift = showItem.danmu as SendGiftMessage;
                    //过滤
                    needShow = FilterGift(gift, funcSetting);
                }
                else if (showItem.type == ShowItem.Type.Join)
                {
                    // Join items use the join settings; FilterJoin has no anchor role check,
                    // unlike the chat and gift filters.
                    JoinRoomMessage join = showItem.danmu as JoinRoomMessage;
                    //过滤
                    needShow = FilterJoin(join, funcSetting);
                }
                else if (showItem.type == ShowItem.Type.Follow)
                {
                    // Follow filtering knows only the super and audience role checks.
                    FollowMessage follow = showItem.danmu as FollowMessage;
                    //过滤
                    needShow = FilterFollow(follow, funcSetting);
                }
                else if (showItem.type == ShowItem.Type.SignIn)
                {
                    // Sign-in items are passed on as the UserDanmu the item already holds.
                    UserDanmu signInDanmu = showItem.danmu as UserDanmu;
                    //过滤
                    needShow = FilterSignIn(signInDanmu, funcSetting);
                }
                // A stopped panel drops everything, but only after the type filter has run, so
                // filter lookups, and any exception they throw, still happen for stopped panels.
                if (!danmuShowModel.fullScreenSetting.IsStarting)
                {
                    needShow = false;
                }
                if (needShow)
                {
                    //需要展示
                    ShowItem showItemNew = GetNewItem(showItem);
                    danmuShowModel.needShowList.Add(showItemNew);
                    // The queue keeps read items too, so this trim is what bounds it. At 101
                    // entries the first 50, read or unread, are removed and 51 remain; unread ones
                    // among the removed are never sent.
                    if (danmuShowModel.needShowList.Count > MAX_SHOWLIST_COUNT)
                    {
                        int RemoveCount = 50;
                        for (int k = 0; k < RemoveCount; k++)
                        {
                            danmuShowModel.needShowList[k] = null;
                        }
                        danmuShowModel.needShowList.RemoveRange(0, RemoveCount);
                    }
                }
            }
            }
            finally
            {
                semaphore.Release();
            }
        }

        /// <summary>
        /// Returns false when the notice menu is off. With it on, Normal and Notice follow IsInfo,
        /// Error follows IsErr and Warning follows IsWarning; any other type keeps the starting
        /// true.
        /// </summary>
        private bool FilterNotice(ShowItem showItem, NoticeMenu noticeMenu)
        {
            bool needShow = true;
            if (noticeMenu.IsNoticeMenu)
            {
                if (showItem.type == ShowItem.Type.Normal || showItem.type == ShowItem.Type.Notice)
                {
                    needShow = noticeMenu.IsInfo;
                }
                else if (showItem.type == ShowItem.Type.Error)
                {
                    needShow = noticeMenu.IsErr;
                }
                else if (showItem.type == ShowItem.Type.Warning)
                {
                    needShow = noticeMenu.IsWarning;
                }
            }
            else
            {
                needShow = false;
            }
            return needShow;
        }


        /// <summary>
        /// 过滤chat
        /// </summary>
        /// <param name="chat"></param>
        /// <param name="functSetting"></param>
        /// <returns></returns>
        private bool FilterChat(ChatMessage chat, ItemFullScreenListSetting.ShowItem.Function functSetting)
        {
            // Every check below can only turn the result off and none turns it back on, so their
            // order does not change the outcome and a chat shows only if it passes every enabled
            // check. With the chat menu off nothing else is read and the result is false.
            bool needShow = true;
            if (functSetting.DanmuSetting.IsDanmuMenu)
            {
                if (functSetting.DanmuSetting.IsOnlyVip)
                {
                    // Whether the sender counts as VIP is decided by MainViewBLL from the whole
                    // message.
                    if (!MainViewBLL.IsInViplist(chat))
                    {
                        needShow = false;
                    }
                }
                if (functSetting.DanmuSetting.IsOnlyLength)
                {
                    // Hides text whose length is at most LimitLength: with a limit of 5, a
                    // five-character chat is hidden and a six-character one passes. Length counts
                    // UTF-16 code units, so a single emoji outside the basic plane counts as two.
                    if (chat.Text.Length <= functSetting.DanmuSetting.LimitLength)
                    {
                        needShow = false;
                    }
                }
                if (functSetting.DanmuSetting.IsOnlyStart)
                {
                    // An empty or null prefix disables this check even when the option is on.
                    // StartsWith(string) compares with the current culture's rules.
                    if (!string.IsNullOrEmpty(functSetting.DanmuSetting.LimitStart))
                    {
                        if (!chat.Text.StartsWith(functSetting.DanmuSetting.LimitStart))
                        {
                            needShow = false;
                        }
                    }
                }
                // Role is read whenever the chat menu is on, even with no role option set, because
                // the Show flags further down use it too.
                UserRole role = chat.FromUser.Role;
                // This block and the four Show flags below are two separate ways to hide a role; a
                // role is shown only when neither of them hides it.
                if (functSetting.DanmuSetting.IsRoleFilter)
                {
                    if (functSetting.DanmuSetting.IsAnchorFilter && role == UserRole.Anchor)
                    {
                        needShow = false;
                    }
                    if (functSetting.DanmuSetting.IsManagerFilter && role == UserRole.Manager)
                    {
                        needShow = false;
                    }
                    if (functSetting.DanmuSetting.IsSuperFilter && role == UserRole.Super)
                    {
                        needShow = false;
                    }
                    if (functSetting.DanmuSetting.IsAudiFilter && role == UserRole.Audience)
                    {
                        needShow = false;
                    }
                }
                if (functSetting.DanmuSetting.IsMinLevel)
                {
                    // Users with a grade are compared directly: with a threshold of 3 from
                    // GradeBLL, levels 1 and 2 are hidden and level 3 passes.
                    if (chat.FromUser.Grade != null)
                    {
                        var j = functSetting.DanmuSetting.MinLevelList;
                        if (chat.FromUser.Grade.Level < GradeBLL.GetGrade(j, _clientProxy))
                        {
                            needShow = false;
                        }
                    }
                    else
                    {
                        // Users without a grade pass only while the configured threshold is not
                        // above the platform minimum: if GetMinGrade gives 1, a threshold of 1
                        // shows them and a threshold of 2 hides them.
                        var k = functSetting.DanmuSetting.MinLevelList;
                        if (GradeBLL.GetGrade(k, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            needShow = false;
                        }
                    }
                }
                // Word blocking runs only with IsWordFilter on; whether the chat text matches the
                // configured Words is decided by ShieldBLL.
                if (functSetting.DanmuSetting.IsWordFilter)
                {
                    //屏蔽词过滤
                    if (ShieldBLL.IsShield(chat.Text, functSetting.DanmuSetting.Words))
                    {
                        needShow = false;
                    }
                }
                // These Show flags hide their role whenever they are false, whether or not
                // IsRoleFilter is on.
                if (!functSetting.DanmuSetting.ShowAudience)
                {
                    if (role == UserRole.Audience)
                    {
                        needShow = false;
                    }
                }
                if (!functSetting.DanmuSetting.ShowAnchor)
                {
                    if (role == UserRole.Anchor)
                    {
                        needShow = false;
                    }
                }
                if (!functSetting.DanmuSetting.ShowSuper)
                {
                    if (role == UserRole.Super)
                    {
                        needShow = false;
                    }
                }
                if (!functSetting.DanmuSetting.ShowManager)
                {
                    if (role == UserRole.Manager)
                    {
                        needShow = false;
                    }
                }
            }
            else
            {
                needShow = false;
            }
            return needShow;
        }



        /// <summary>
        /// 过滤gift
        /// </summary>
        /// <param name="gift"></param>
        /// <param name="functSetting"></param>
        /// <returns></returns>
        private bool FilterGift(SendGiftMessage gift, ItemFullScreenListSetting.ShowItem.Function functSetting)
        {
            // Same accumulate-to-false pattern as FilterChat. A gift shows only if it passes every
            // enabled VIP, role, free or paid, price, level and merge check; with the gift menu
            // off every gift is hidden.
            bool needShow = true;
            if (functSetting.GiftSetting.IsGiftMenu)
            {
                if (functSetting.GiftSetting.IsOnlyVip)
                {
                    if (!MainViewBLL.IsInViplist(gift))
                    {
                        needShow = false;
                    }
                }
                UserRole role = gift.FromUser.Role;
                // Same four role checks as for chat, all under IsRoleFilter; unlike chat there are
                // no separate Show flags for gifts.
                if (functSetting.GiftSetting.IsRoleFilter)
                {
                    if (functSetting.GiftSetting.IsAnchorFilter && role == UserRole.Anchor)
                    {
                        needShow = false;
                    }
                    if (functSetting.GiftSetting.IsManagerFilter && role == UserRole.Manager)
                    {
                        needShow = false;
                    }
                    if (functSetting.GiftSetting.IsSuperFilter && role == UserRole.Super)
                    {
                        needShow = false;
                    }
                    if (functSetting.GiftSetting.IsAudiFilter && role == UserRole.Audience)
                    {
                        needShow = false;
                    }
                }
                // Free gifts are hidden unless IsFreeGift is on.
                if (!functSetting.GiftSetting.IsFreeGift)
                {
                    if (gift.IsFree)
                    {
                        needShow = false;
                    }
                }
                // With IsPayGift off every paid gift is hidden by the else branch. With it on,
                // paid gifts are priced only when IsShowPay is also on; otherwise they pass this
                // step unpriced.
                if (functSetting.GiftSetting.IsPayGift)
                {
                    if (functSetting.GiftSetting.IsShowPay)
                    {
                        if (!gift.IsFree)
                        {
                            // If GiftBLL does not know the gift, the gift has no price list, or no
                            // default currency is set, no cost check runs and the gift passes this
                            // step.
                            Gift giftEntity = GiftBLL.GetGiftById(gift.GiftId);
                            if (giftEntity != null && giftEntity.Prices != null && ClientProxy.Instance().DefaultCurrency != null)
                            {
                                string curCurName = ClientProxy.Instance().DefaultCurrency.Name;
                                decimal price = 0;
                                // Takes the first price whose currency name equals the default
                                // currency's name; with no match the price stays 0, so any
                                // positive Cost hides the gift.
                                foreach (Money money in giftEntity.Prices)
                                {
                                    if (money.Current.Name == curCurName)
                                    {
                                        price = money.Value;
                                        break;
                                    }
                                }
                                double cost = functSetting.GiftSetting.Cost;
                                // Hidden only when both the combo value and the actual-count value
                                // are below Cost, so reaching it on either one shows the gift.
                                // Price 10, Cost 50: Combo 3 gives 30 and ActualCount 6 gives 60,
                                // so it shows; Combo 3 with ActualCount 4 gives 30 and 40 and
                                // hides it.
                                if ((double)(gift.Combo * price) < cost && (double)(gift.ActualCount * price) < cost)
                                {
                                    needShow = false;
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (!gift.IsFree)
                    {
                        needShow = false;
                    }
                }
                if (functSetting.GiftSetting.IsMinLevel)
                {
                    // Level checks work as in FilterChat: graded users need at least the
                    // threshold, ungraded users pass only when the threshold is not above
                    // GetMinGrade.
                    if (gift.FromUser.Grade != null)
                    {
                        var j = functSetting.GiftSetting.MinLevelList;
                        if (gift.FromUser.Grade.Level < GradeBLL.GetGrade(j, _clientProxy))
                        {
                            needShow = false;
                        }
                    }
                    else
                    {
                        var k = functSetting.GiftSetting.MinLevelList;
                        if (GradeBLL.GetGrade(k, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            needShow = false;
                        }
                    }
                }
                // Merge on keeps only messages with HitTotal set and merge off keeps only messages
                // without it, so a given gift message is eligible in one of the two modes, never
                // both.
                if (functSetting.GiftSetting.IsGiftMerge)
                {
                    if (!gift.HitTotal)
                    {
                        needShow = false;
                    }
                }
                else
                {
                    if (gift.HitTotal)
                    {
                        needShow = false;
                    }
                }
            }
            else
            {
                needShow = false;
            }
            return needShow;
        }

        /// <summary>
        /// Join filter. The role checks cover manager, super and audience only, so anchors are
        /// never hidden by role here, and the level option is named IsLevelLimit; everything else
        /// follows the accumulate-to-false pattern of FilterChat.
        /// </summary>
        private bool FilterJoin(JoinRoomMessage join, ItemFullScreenListSetting.ShowItem.Function functSetting)
        {
            bool needShow = true;
            if (functSetting.JoinSetting.IsJoinMenu)
            {
                if (functSetting.JoinSetting.IsOnlyVip)
                {
                    if (!MainViewBLL.IsInViplist(join))
                    {
                        needShow = false;
                    }
                }
                UserRole role = join.FromUser.Role;
                if (functSetting.JoinSetting.IsRoleFilter)
                {
                    if (functSetting.JoinSetting.IsManagerFilter && role == UserRole.Manager)
                    {
                        needShow = false;
                    }
                    if (functSetting.JoinSetting.IsSuperFilter && role == UserRole.Super)
                    {
                        needShow = false;
                    }
                    if (functSetting.JoinSetting.IsAudiFilter && role == UserRole.Audience)
                    {
                        needShow = false;
                    }
                }
                if (functSetting.JoinSetting.IsLevelLimit)
                {
                    // Same graded and ungraded level rule as in FilterChat.
                    if (join.FromUser.Grade != null)
                    {
                        var j = functSetting.JoinSetting.MinLevelList;
                        if (join.FromUser.Grade.Level < GradeBLL.GetGrade(j, _clientProxy))
                        {
                            needShow = false;
                        }
                    }
                    else
                    {
                        var k = functSetting.JoinSetting.MinLevelList;
                        if (GradeBLL.GetGrade(k, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            needShow = false;
                        }
                    }
                }
            }
            else
            {
                needShow = false;
            }
            return needShow;
        }

        /// <summary>
        /// Follow filter with only super and audience role checks and the FilterChat level rule
        /// under IsLevelLimit; with the follow menu off every follow is hidden.
        /// </summary>
        private bool FilterFollow(FollowMessage follow, ItemFullScreenListSetting.ShowItem.Function functSetting)
        {
            bool needShow = true;
            if (functSetting.FollowSetting.IsFollowMenu)
            {
                if (functSetting.FollowSetting.IsOnlyVip)
                {
                    if (!MainViewBLL.IsInViplist(follow))
                    {
                        needShow = false;
                    }
                }
                UserRole role = follow.FromUser.Role;
                if (functSetting.FollowSetting.IsRoleFilter)
                {
                    if (functSetting.FollowSetting.IsSuperFilter && role == UserRole.Super)
                    {
                        needShow = false;
                    }
                    if (functSetting.FollowSetting.IsAudiFilter && role == UserRole.Audience)
                    {
                        needShow = false;
                    }
                }
                if (functSetting.FollowSetting.IsLevelLimit)
                {
                    // Same graded and ungraded level rule as in FilterChat.
                    if (follow.FromUser.Grade != null)
                    {
                        var j = functSetting.FollowSetting.MinLevelList;
                        if (follow.FromUser.Grade.Level < GradeBLL.GetGrade(j, _clientProxy))
                        {
                            needShow = false;
                        }
                    }
                    else
                    {
                        var k = functSetting.FollowSetting.MinLevelList;
                        if (GradeBLL.GetGrade(k, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            needShow = false;
                        }
                    }
                }
            }
            else
            {
                needShow = false;
            }
            return needShow;
        }

        /// <summary>
        /// Sign-in filter with only manager and audience role checks and the FilterChat level rule
        /// under IsLevelLimit; with the sign-in menu off every sign-in is hidden.
        /// </summary>
        private bool FilterSignIn(UserDanmu signIn, ItemFullScreenListSetting.ShowItem.Function functSetting)
        {
            bool needShow = true;
            if (functSetting.SignInSetting.IsSignInMenu)
            {
                if (functSetting.SignInSetting.IsOnlyVip)
                {
                    if (!MainViewBLL.IsInViplist(signIn))
                    {
                        needShow = false;
                    }
                }
                UserRole role = signIn.FromUser.Role;
                if (functSetting.SignInSetting.IsRoleFilter)
                {
                    if (functSetting.SignInSetting.IsManagerFilter && role == UserRole.Manager)
                    {
                        needShow = false;
                    }
                    if (functSetting.SignInSetting.IsAudiFilter && role == UserRole.Audience)
                    {
                        needShow = false;
                    }
                }
                if (functSetting.SignInSetting.IsLevelLimit)
                {
                    // Same graded and ungraded level rule as in FilterChat.
                    if (signIn.FromUser.Grade != null)
                    {
                        var j = functSetting.SignInSetting.MinLevelList;
                        if (signIn.FromUser.Grade.Level < GradeBLL.GetGrade(j, _clientProxy))
                        {
                            needShow = false;
                        }
                    }
                    else
                    {
                        var k = functSetting.SignInSetting.MinLevelList;
                        if (GradeBLL.GetGrade(k, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            needShow = false;
                        }
                    }
                }
            }
            else
            {
                needShow = false;
            }
            return needShow;
        }

        /// <summary>
        /// 复制一份
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private ShowItem GetNewItem(ShowItem item)
        {
            // HandleDanmu never passes null here, because it skips null items before filtering.
            if (item == null)
            {
                return null;
            }
            // Copies the listed members one by one; danmu is shared by reference, so the copies of
            // one item on several panels point to one message object while their read flags and
            // timestamps stay independent.
            ShowItem newItem = new ShowItem()
            {
                index = item.index,
                type = item.type,
                danmu = item.danmu,
                message = item.message,
                signInMessage = item.signInMessage,
                showTimeStampDesktopMode = item.showTimeStampDesktopMode,
                showTimeStampOBSMode = item.showTimeStampOBSMode,
                showTimeStampFullScreenMode = item.showTimeStampFullScreenMode,
                isDesktopModeRead = item.isDesktopModeRead,
                isOBSModeRead = item.isOBSModeRead,
                isFullScreenModeRead = item.isFullScreenModeRead
            };
            return newItem;
        }

        //--------------------------------------------全屏弹幕列表End
        /// <summary>
        /// 启动线程，处理弹幕全屏效果
        /// </summary>
        public void StartFullScreenDanmuList()
        {
            // Panels are built synchronously before the thread starts, so the first pass already
            // sees them. Calling this again clears the panels and starts another worker loop next
            // to the first; both then take turns on the semaphore.
            InitDanmuShowList();
            // StartDanmuCore loops without end; the thread only finishes if its outer catch is
            // reached.
            AppBLL.StartThread(new System.Action(StartDanmuCore));
        }

        private void InitDanmuShowList()
        {
            // Reads settings.ini through Settings.Instance. If the full-screen section or its list
            // setting is missing, the method returns before waiting on the semaphore and leaves
            // the current panels untouched.
            Settings settings = Settings.Instance("settings.ini");
            if (settings.fullScreenSetting == null || settings.fullScreenSetting.fullScreenListSetting == null)
            {
                return;
            }
            //初始化缓存的弹幕显示队列
            semaphore.WaitOne();
            // Dropping the old models discards their queued items. blockList is not cleared and no
            // delete is sent for the old blocks here, so a Guid that reappears keeps its old id
            // until a new reply arrives.
            danmuShowList.Clear();
            for (int i = 0; i < settings.fullScreenSetting.fullScreenListSetting.list.Count; i++)
            {
                ItemFullScreenListSetting.ShowItem showItem = settings.fullScreenSetting.fullScreenListSetting.list[i];

                // Each panel gets a fresh BlockSetting with an empty bid; the real id is filled in
                // later by OnCatureRespReceive.
                BlockSetting blockSetting = GetFullScreenBlock(showItem);

                FullScreenDanmuShowModel fullScreenDanmuShowModel = new FullScreenDanmuShowModel(showItem, blockSetting);
                danmuShowList.Add(fullScreenDanmuShowModel);
                // Sent while the semaphore is held; the reply is handled by OnCatureRespReceive,
                // which does not wait on the semaphore, so a quick reply does not block on this
                // loop.
                _clientProxy.SendCaptureNewSetting(blockSetting);
            }
            semaphore.Release();
        }

        private BlockSetting GetFullScreenBlock(ItemFullScreenListSetting.ShowItem item)
        {
            // ListFont is a JSON font description; its size drives both the font box and the block
            // height below.
            WpfFont.WpfFontStyle fontStyle = WpfFont.LoadJsonString(item.StyleSetting.ListFont);
            //构造blockSeting
            BlockSetting blockSeting = new BlockSetting();
            blockSeting.bid = string.Empty;
            blockSeting.dataCategory = item.Guid;
            // The position is sent as text, Left then Top: Left 100 and Top 200 become "100,200".
            blockSeting.position = string.Format("{0},{1}", item.StyleSetting.Left, item.StyleSetting.Top);
            blockSeting.width = (decimal)item.StyleSetting.Width;
            // This height is only provisional; it is overwritten a few lines down once the font
            // box and maxLine are known.
            blockSeting.heigth = (decimal)fontStyle.fontSize;
            // maxLine counts both units: the configured Lines for the danmu unit plus ADD_LINE for
            // the info unit.
            blockSeting.maxLine = item.StyleSetting.Lines + ADD_LINE;

            // The font box comes from the point size: size 20 gives height (int)(20 * 1.8) = 36
            // and width 20. The casts truncate, so size 13 gives height 23, not 24.
            blockSeting.font = new FontSetting() { height = (int)(fontStyle.fontSize * 1.8), width = (int)(fontStyle.fontSize * 1), weight = 10, fontFamily = fontStyle.Family.ToString() };
            blockSeting.heigth = (decimal)(blockSeting.font.height * blockSeting.maxLine * 1.1);

            // isShowInFullScreen is always true for these blocks; only OBS visibility follows the
            // style setting.
            blockSeting.showSetting = new ShowSetting()
            {
                isShowInOBS = item.StyleSetting.IsShowInOBS,
                isShowInFullScreen = true
            };
            // The background is always enabled; a list without background is expressed as a
            // transparent color instead of switching it off.
            blockSeting.backgroundSetting = new BackgroundSetting()
            {
                isShowBackground = true
            };
            string backgroundColor = string.Empty;
            if (item.StyleSetting.IsListBg)
            {
                // Opacity is a percentage mapped onto the alpha byte: 50 gives 255 × 50 / 100.0 =
                // 127.5, truncated to 127; 100 gives 255. Any alpha carried by ListBgColor is
                // replaced.
                int opacity = item.StyleSetting.ListBgOpacity;
                Color color = ColorUtils.Convert(item.StyleSetting.ListBgColor);
                color.A = (byte)(255 * opacity / 100.0);
                // Color.ToString gives the #AARRGGBB hex form, so the alpha just set is part of
                // the string that is sent.
                backgroundColor = color.ToString();
            }
            else
            {
                // Transparent goes out in the same hex form with a zero alpha byte.
                backgroundColor = System.Windows.Media.Colors.Transparent.ToString();
            }
            blockSeting.backgroundSetting.backgroundColor = backgroundColor;
            // The info unit holds the status rows sent by SendInfo, up to ADD_LINE of them. Its
            // cutoff text starts as the split line or empty; the worker rewrites that text later
            // when the info switches change.
            Unit info = new Unit()
            {
                id = Encrypt.TEXT("info"),
                maxCount = ADD_LINE,
                cutOffRule = new CutOffRule()
                {
                    txt = (item.StyleSetting.IsShowCutoffRule ? AppBLL.GetBlockSplitLineByWidth((decimal)item.StyleSetting.Width) : ""),
                    color = Encrypt.TEXT("#FFFFFFFF")
                }
            };
            // The danmu unit holds the lines sent by SendDanmu, up to Lines of them; dispearTime
            // is -1 when lines should stay, otherwise the configured number of seconds.
            Unit danmu = new Unit()
            {
                id = Encrypt.TEXT("danmu"),
                dispearTime = (item.StyleSetting.IsDisapplear ? item.StyleSetting.DisappearSeconds : -1),
                maxCount = item.StyleSetting.Lines
            };
            // Order is info first, then danmu. DanmuCore finds the info unit by its id, so the id
            // set here and the one looked up there must stay equal.
            blockSeting.units = new List<Unit>() { info, danmu };
            return blockSeting;
        }
        //--------------------------------------------弹幕输出线程Start
        /// <summary>
        /// 启动线程，处理弹幕从弹幕队列写入到成张的弹幕列表中
        /// </summary>
        private void StartDanmuCore()
        {
            // An exception in a pass is logged and the semaphore freed; the thread goes on with
            // the next pass.
            try
            {
                // Each iteration is one pass: take the lock, process every panel, release, then
                // sleep with the lock free so receive, add, remove and clear calls can run between
                // passes.
                while (true)
                {
                    semaphore.WaitOne();
                    try
                    {
                        DanmuCore();
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex.Message, Log.LogType.Error);
                        Console.WriteLine("---StartFullScreenDanmuCore:" + ex.Message);
                    }
                    finally
                    {
                        semaphore.Release();
                    }
                    Thread.Sleep(50);//20次每秒
                }
            }
            catch (Exception ex)
            {
                // Reached only if waiting, releasing or sleeping throws; the loop is then left and
                // the thread ends, so no further lines or info rows are sent for any panel.
                Log.Write(ex.Message, Log.LogType.Error);
                Console.WriteLine("---StartFullScreenDanmuCore:" + ex.Message);
            }
        }
        /// <summary>
        /// One worker pass over all panels, run with the semaphore held. For each panel it sends
        /// every queued copy not yet read, then, at most once a second, the four info rows and any
        /// change of the cutoff line.
        /// </summary>
        private void DanmuCore()
        {
            for (int j = 0; j < danmuShowList.Count; j++)
            {
                FullScreenDanmuShowModel m = danmuShowList[j];
                // Unread items are collected and marked first, then formatted. Because marking
                // happens before sending, if a formatter throws, that item and every later one in
                // this list stay marked read and are never sent; panels after this one keep their
                // unread items for the next pass.
                List<ShowItem> readList = new List<ShowItem>();
                for (int k = 0; k < m.needShowList.Count; k++)
                {
                    ShowItem item = m.needShowList[k];
                    if (item != null)
                    {
                        if (item.isFullScreenModeRead == false)
                        {
                            readList.Add(item);
                            item.isFullScreenModeRead = true;
                            // The stamp is in seconds from DateTimeBLL, while the info timer below
                            // works in milliseconds.
                            item.showTimeStampFullScreenMode = DateTimeBLL.CurrentSecondStamp();
                        }
                    }
                }
                // Each item becomes one message to the capture client, sent in queue order.
                foreach (ShowItem item in readList)
                {
                    if (item.type == ShowItem.Type.Normal || item.type == ShowItem.Type.Error
                        || item.type == ShowItem.Type.Warning || item.type == ShowItem.Type.Notice)
                    {
                        SetNoticeStyle(item, m.fullScreenSetting);
                    }

                    else if (item.type == ShowItem.Type.Chat)
                    {
                        // Chat roles other than these four are marked read but produce no line.
                        UserRole r = (item.danmu as ChatMessage).FromUser.Role;
                        if (r == UserRole.Audience)
                        {
                            SetDanmuAudienceStyle(item, m.fullScreenSetting);
                        }
                        else if (r == UserRole.Manager)
                        {
                            SetDanmuManagerStyle(item, m.fullScreenSetting);
                        }
                        else if (r == UserRole.Anchor)
                        {
                            SetDanmuAnchorStyle(item, m.fullScreenSetting);
                        }
                        else if (r == UserRole.Super)
                        {
                            SetDanmuSuperStyle(item, m.fullScreenSetting);
                        }
                    }
                    else if (item.type == ShowItem.Type.Gift)
                    {
                        // Free and paid gifts use separate formats and colors, matching the two
                        // branches of the gift filter.
                        if ((item.danmu as SendGiftMessage).IsFree)
                        {
                            SetGiftFreeStyle(item, m.fullScreenSetting);
                        }
                        else
                        {
                            SetGiftPayStyle(item, m.fullScreenSetting);
                        }
                    }
                    else if (item.type == ShowItem.Type.Join)
                    {
                        // Only super users get the super join format; every other role, anchors
                        // included, uses the normal join format.
                        if ((item.danmu as JoinRoomMessage).FromUser.Role == UserRole.Super)
                        {
                            SetJoinSuperStyle(item, m.fullScreenSetting);
                        }
                        else
                        {
                            SetJoinNormalStyle(item, m.fullScreenSetting);
                        }
                    }
                    else if (item.type == ShowItem.Type.Follow)
                    {
                        SetFollowStyle(item, m.fullScreenSetting);
                    }
                    else if (item.type == ShowItem.Type.SignIn)
                    {
                        SetSignInStyle(item, m.fullScreenSetting);
                    }
                }

                //更新数据showInfo
                long currentStamp = DateTimeBLL.CurrentMillisStamp();
                // Info rows are rebuilt at most once per 1000 ms per panel. lastSetInfo only
                // advances at the end of this block, so if building the rows throws, the next pass
                // tries again.
                if (currentStamp - m.lastSetInfo > 1000)
                {
                    #region 公告
                    //获取blockid
                    string blockId = string.Empty;
                    // Null when the capture reply for this Guid has not arrived yet.
                    blockList.TryGetValue(m.fullScreenSetting.Guid, out blockId);
                    // isInfoMenu gates all four rows; each row also has its own switch, checked
                    // where that row is finished.
                    bool isInfoMenu = m.fullScreenSetting.FunctSetting.InfoSetting.IsInfoMenu;
                    string infoColorStr = m.fullScreenSetting.FunctSetting.InfoSetting.InfoColor;
                    string warnColorStr = m.fullScreenSetting.FunctSetting.InfoSetting.WarnColor;

                    #region 主机信息
                    // Properties are matched to switches by position, not by type: the first seven
                    // entries map in order to IsNumberAudi, IsNumberFollow, IsNumberGift, IsGuard,
                    // IsLord, IsFans and IsOthers, and any entry after the seventh is never shown.
                    List<DisplayProperty> displayProperties = ClientProxy.Instance().PlatformPropertyList;
                    string hostInfo = string.Empty;
                    for (int i = 0; i < displayProperties.Count; i++)
                    {
                        DisplayProperty displayProperty = displayProperties[i];
                        bool isDisplay = false;
                        if (i == 0)
                        {
                            //观众
                            if (m.fullScreenSetting.FunctSetting.InfoSetting.IsNumberAudi)
                            {
                                isDisplay = true;
                            }
                        }
                        else if (i == 1)
                        {
                            //频道关注
                            if (m.fullScreenSetting.FunctSetting.InfoSetting.IsNumberFollow)
                            {
                                isDisplay = true;
                            }
                        }
                        else if (i == 2)
                        {
                            //礼物
                            if (m.fullScreenSetting.FunctSetting.InfoSetting.IsNumberGift)
                            {
                                isDisplay = true;
                            }
                        }
                        else if (i == 3)
                        {
                            //舰长
                            if (m.fullScreenSetting.FunctSetting.InfoSetting.IsGuard)
                            {
                                isDisplay = true;
                            }
                        }
                        else if (i == 4)
                        {
                            //提督
                            if (m.fullScreenSetting.FunctSetting.InfoSetting.IsLord)
                            {
                                isDisplay = true;
                            }
                        }
                        else if (i == 5)
                        {
                            //粉丝
                            if (m.fullScreenSetting.FunctSetting.InfoSetting.IsFans)
                            {
                                isDisplay = true;
                            }
                        }
                        else if (i == 6)
                        {
                            //其他
                            if (m.fullScreenSetting.FunctSetting.InfoSetting.IsOthers)
                            {
                                isDisplay = true;
                            }
                        }
                        if (isDisplay)
                        {
                            string item = string.Empty;
                            // An empty ValueUint shows only a placeholder text, without the
                            // property's DisplayText in front.
                            if (string.IsNullOrEmpty(displayProperty.ValueUint))
                            {
                                item = Encrypt.TEXT("获取中");
                            }
                            else
                            {
                                //礼物价值
                                if (displayProperty.Type == PropertyType.Gift)
                                {
                                    //礼物精简显示
                                    if (m.fullScreenSetting.FunctSetting.InfoSetting.IsNumberDetail)
                                    {
                                        // Gift totals are formatted by GiftBLL, in the detail form
                                        // when IsNumberDetail is on and the short form otherwise;
                                        // other properties show DisplayText:value with the raw
                                        // value.
                                        item = string.Format("{0}:{1}", displayProperty.DisplayText, GiftBLL.GetGiftScoreDetailValue(displayProperty.ValueUint));
                                    }
                                    else
                                    {
                                        item = string.Format("{0}:{1}", displayProperty.DisplayText, GiftBLL.GetGiftScoreSmartValue(displayProperty.ValueUint));
                                    }
                                }
                                else
                                {
                                    item = string.Format("{0}:{1}", displayProperty.DisplayText, displayProperty.ValueUint);
                                }
                            }
                            // Each entry is followed by a three-space separator; the Trim below
                            // removes the last one.
                            hostInfo += item;
                            hostInfo += Encrypt.TEXT("   ");
                        }
                    }
                    bool isRoom = m.fullScreenSetting.FunctSetting.InfoSetting.IsRoom;
                    // A disabled row becomes empty but is still sent, so every pass that reaches
                    // this block sends all four info rows, blank or not.
                    hostInfo = (isInfoMenu && isRoom) ? hostInfo.Trim() : string.Empty;
                    SendInfo(blockId, infoColorStr, hostInfo);
                    #endregion

                    #region OBS信息
                    string obsInfo = string.Empty;
                    // MainWindow.obsInfo may be null; each counter then reads 0, and negative
                    // counters are clamped to 0 as well.
                    int totalFrame = MainWindow.obsInfo != null ? MainWindow.obsInfo.totalFrame : 0;
                    totalFrame = totalFrame <= 0 ? 0 : totalFrame;
                    int lostFrame = MainWindow.obsInfo != null ? MainWindow.obsInfo.lostFrame : 0;
                    lostFrame = lostFrame <= 0 ? 0 : lostFrame;
                    int fps = MainWindow.obsInfo != null ? MainWindow.obsInfo.fps : 0;
                    fps = fps <= 0 ? 0 : fps;
                    int speed = MainWindow.obsInfo != null ? MainWindow.obsInfo.speed : 0;
                    speed = speed <= 0 ? 0 : speed;
                    // Loss rate as a percentage rounded to two places: 30 lost of 1200 gives 2.5.
                    // With no total frames the divisor is 1, so any loss gives lost × 100, capped
                    // at 100 on the next line.
                    double lostFrameRate = Math.Round((double)lostFrame / (totalFrame > 0 ? totalFrame : 1) * 100.0, 2);
                    lostFrameRate = lostFrameRate > 100 ? 100 : lostFrameRate;
                    bool isFrameLoss = m.fullScreenSetting.FunctSetting.InfoSetting.IsFrameLoss;
                    string frameLoss = string.Format(Encrypt.TEXT("丢帧:{0}({1}%)"), lostFrame, lostFrameRate);
                    if (isFrameLoss)
                    {
                        obsInfo += frameLoss + Encrypt.TEXT("   ");
                    }
                    bool isFPS = m.fullScreenSetting.FunctSetting.InfoSetting.IsFPS;
                    string FPS = string.Format(Encrypt.TEXT("FPS:{0}"), fps);
                    if (isFPS)
                    {
                        obsInfo += FPS + Encrypt.TEXT("   ");
                    }
                    bool isBitrate = m.fullScreenSetting.FunctSetting.InfoSetting.IsBitrate;
                    // speed is multiplied by 8 and divided by 1000 in integer arithmetic: 250000
                    // gives 2000 kb/s, and anything below 125 gives 0.
                    string Bitrate = string.Format(Encrypt.TEXT("码率:{0}kb/s"), 8 * speed / 1000);
                    if (isBitrate)
                    {
                        obsInfo += Bitrate + Encrypt.TEXT("   ");
                    }
                    bool isObs = m.fullScreenSetting.FunctSetting.InfoSetting.IsObs;
                    // The row text is built from the three parts even when the OBS row is off; it
                    // is emptied here in that case.
                    obsInfo = (isInfoMenu && isObs) ? obsInfo.Trim() : string.Empty;
                    SendInfo(blockId, infoColorStr, obsInfo);
                    #endregion

                    #region PC信息
                    string pcInfo = string.Empty;
                    bool isCPURate = m.fullScreenSetting.FunctSetting.InfoSetting.IsCpuRate;
                    // CPU and memory come from PCInfoBLL as display strings; they are parsed back
                    // below to choose the row color.
                    string CPURate = BLL.PCInfoBLL.GetCPUData();
                    string cpu = string.Format(Encrypt.TEXT("CPU:{0}"), CPURate);
                    if (isCPURate)
                    {
                        pcInfo += cpu + Encrypt.TEXT("   ");
                    }
                    bool isMemRate = m.fullScreenSetting.FunctSetting.InfoSetting.IsMemoryRate;
                    string memoryRate = BLL.PCInfoBLL.GetMemoryData();
                    string mem = string.Format(Encrypt.TEXT("内存:{0}"), memoryRate);
                    if (isMemRate)
                    {
                        pcInfo += mem + Encrypt.TEXT("   ");
                    }
                    bool isWarn = false;
                    // A value ending in % at or above 70 turns the whole PC row to the warning
                    // color: "72.5%" warns, "69%" does not. double.Parse uses the current culture
                    // and throws on a non-numeric value, which ends this pass through the worker's
                    // catch.
                    if (CPURate.EndsWith("%") && double.Parse(CPURate.Substring(0, CPURate.Length - 1)) >= 70)
                    {
                        isWarn = true;
                    }
                    if (memoryRate.EndsWith("%") && double.Parse(memoryRate.Substring(0, memoryRate.Length - 1)) >= 70)
                    {
                        isWarn = true;
                    }
                    bool isPC = m.fullScreenSetting.FunctSetting.InfoSetting.IsPC;
                    pcInfo = (isInfoMenu && isPC) ? pcInfo.Trim() : string.Empty;
                    // Only the PC row can take the warning color; the other three rows always use
                    // the info color.
                    string colorPC = isWarn ? warnColorStr : infoColorStr;
                    SendInfo(blockId, colorPC, pcInfo);
                    #endregion

                    #region 汇总信息
                    string sumInfo = string.Empty;
                    bool isDuration = m.fullScreenSetting.FunctSetting.InfoSetting.IsValvozoStartSecond;
                    // Duration comes from TimerStorage and the clock from DateTimeBLL, both
                    // already formatted as text.
                    string Duration = TimerStorage.Instance().GetStartDuration();
                    string dura = string.Format(Encrypt.TEXT("时长:{0}"), Duration);
                    if (isDuration)
                    {
                        sumInfo += dura + Encrypt.TEXT("   ");
                    }
                    bool isStampNow = m.fullScreenSetting.FunctSetting.InfoSetting.IsValvozoStampNow;
                    string timeHHMM = DateTimeBLL.GetTimeHHMMNow();
                    string time = string.Format(Encrypt.TEXT("时间:{0}"), timeHHMM);
                    if (isStampNow)
                    {
                        sumInfo += time + Encrypt.TEXT("   ");
                    }
                    bool isNumberDanmu = m.fullScreenSetting.FunctSetting.InfoSetting.IsValvozoNumberDanmu;
                    string allDanmuShow = Encrypt.TEXT("弹幕:获取中");
                    bool isSpeakerNum = m.fullScreenSetting.FunctSetting.InfoSetting.IsValvozoNumSpeaker;
                    string allChatShow = Encrypt.TEXT("发言:获取中");
                    bool isGiftValue = m.fullScreenSetting.FunctSetting.InfoSetting.IsValvozoNumberGift;
                    string allGiftShow = Encrypt.TEXT("礼物:获取中");
                    DanmuTotalInfo danmuInfo = _clientProxy.DanmuInfo;
                    // Without totals from the proxy the three counters keep their placeholder
                    // texts.
                    if (danmuInfo != null)
                    {
                        allDanmuShow = Encrypt.TEXT("弹幕:") + danmuInfo.ChatMessageTotal.ToString();
                        allChatShow = Encrypt.TEXT("发言:") + danmuInfo.UserTotal.ToString();
                        allGiftShow = string.Empty;
                        if (ClientProxy.Instance().DefaultCurrency != null)
                        {
                            // The gift total is prefixed with the default currency name when one
                            // is set; otherwise only the number is shown.
                            allGiftShow = ClientProxy.Instance().DefaultCurrency.Name + Encrypt.TEXT(":");
                        }
                        // Totals of 1000 or more go through PlatformBLL.SmartExpression for a
                        // shortened form; smaller totals are shown as plain numbers.
                        string value = danmuInfo.GiftScoreTotal >= 1000 ?
                            PlatformBLL.SmartExpression(danmuInfo.GiftScoreTotal.ToString()) : danmuInfo.GiftScoreTotal.ToString();
                        allGiftShow += value;
                    }
                    if (isNumberDanmu)
                    {
                        sumInfo += allDanmuShow + Encrypt.TEXT("   ");
                    }
                    if (isSpeakerNum)
                    {
                        sumInfo += allChatShow + Encrypt.TEXT("   ");
                    }
                    if (isGiftValue)
                    {
                        sumInfo += allGiftShow + Encrypt.TEXT("   ");
                    }
                    bool isValvozo = m.fullScreenSetting.FunctSetting.InfoSetting.IsValvozo;
                    sumInfo = (isInfoMenu && isValvozo) ? sumInfo.Trim() : string.Empty;
                    SendInfo(blockId, infoColorStr, sumInfo);
                    #endregion

                    //过滤线
                    string cutoffRule = string.Empty;
                    // The split line is shown only with the info menu on, at least one of the four
                    // row groups enabled and the style option on; otherwise the info unit's cutoff
                    // text becomes empty.
                    if ((isRoom || isObs || isPC || isValvozo) && isInfoMenu && m.fullScreenSetting.StyleSetting.IsShowCutoffRule)
                    {
                        cutoffRule = AppBLL.GetBlockSplitLineByWidth((decimal)m.fullScreenSetting.StyleSetting.Width);
                    }
                    else
                    {
                        cutoffRule = "";
                    }
                    BlockSetting blockSetting = m.blockSetting;
                    if (blockSetting != null)
                    {
                        // Looks the info unit up by the id GetFullScreenBlock gave it. The new
                        // text is compared with the one last stored, so an update goes out only
                        // when it changes, not every second.
                        Unit info = blockSetting.units.Find(x => x.id.Equals(Encrypt.TEXT("info")));
                        if (!info.cutOffRule.txt.Equals(cutoffRule))
                        {
                            info.cutOffRule.txt = cutoffRule;
                            // The whole BlockSetting object is resent, carrying whatever bid
                            // OnCatureRespReceive stored in it.
                            AppBLL.SendUpdateBlockSetting(blockSetting);
                        }
                    }
                    // Set only after all four rows and any cutoff update have been sent.
                    m.lastSetInfo = currentStamp;
                    #endregion
                }
            }
        }
        #region internal->Line级
        /// <summary>
        /// Notice-type lines are sent as their prebuilt message text in the notice content color;
        /// no format string is applied.
        /// </summary>
        private void SetNoticeStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = fullScreenSetting.FunctSetting.NoticeSetting.ContentColor;
            string danmu = showItem.message;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Builds an audience chat line from the audience format. Tokens are handled in the order
        /// GetFormatArray returns them; each known key appends its part only when its switch is on,
        /// and any other token is appended unchanged.
        /// </summary>
        private void SetDanmuAudienceStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            ChatMessage chat = showItem.danmu as ChatMessage;
            ItemFullScreenListSetting.ShowItem.Function.Danmu danmuSetting = fullScreenSetting.FunctSetting.DanmuSetting;
            string danmu = string.Empty;
            //用户信息处理
            foreach (string formatKey in AppBLL.GetFormatArray(danmuSetting.AudiFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("icon")))
                {
                    // The icon and ranklord keys are consumed but add nothing, even when their
                    // switches are on.
                    if (danmuSetting.IsAudiIcon)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("role")))
                {
                    if (danmuSetting.IsAudiRole)
                    {
                        danmu += Encrypt.TEXT("[观众]");
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("level")))
                {
                    if (danmuSetting.IsAudiLevel)
                    {
                        // Grade text is shown in brackets; a null grade or empty text adds
                        // nothing.
                        string textLevel = chat.FromUser.Grade == null ? string.Empty : chat.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(textLevel))
                        {
                            textLevel = string.Format("[{0}]", textLevel);
                            danmu += textLevel;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (danmuSetting.IsAudiRankRoom)
                    {
                        string titleTxt = string.Empty;
                        if (chat.FromUser.Titles != null && chat.FromUser.Titles.Count > 0)
                        {
                            foreach (UserTitle title in chat.FromUser.Titles)
                            {
                                // Each title becomes [Title], or [Title-Level] when the proxy's
                                // chat flag is set and the title has a level. With the flag set
                                // and two titles, A with level 5 and B without, the part reads
                                // [A-5][B].
                                if (!_clientProxy.IsChatTitleWithLevel || string.IsNullOrEmpty(title.Level))
                                {
                                    titleTxt += string.Format("[{0}]", title.Title);
                                }
                                else
                                {
                                    titleTxt += string.Format("[{0}-{1}]", title.Title, title.Level);
                                }
                            }
                        }
                        danmu += titleTxt;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (danmuSetting.IsAudiRankLord)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vip")))
                {
                    if (danmuSetting.IsAudiVIP)
                    {
                        if (!string.IsNullOrEmpty(chat.FromUser.Vip))
                        {
                            string vip = string.Format("[{0}]", chat.FromUser.Vip);
                            danmu += vip;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (danmuSetting.IsAudiName)
                    {
                        danmu += chat.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("content")))
                {
                    if (danmuSetting.IsAudiContent)
                    {
                        danmu += chat.Text;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (danmuSetting.IsAudiTime)
                    {
                        // The time is taken when the worker formats the line, not when the message
                        // was received.
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            // Looked up at send time; null before the capture reply for this panel has arrived.
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = danmuSetting.AudiDanmuColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Manager chat line: same token handling as the audience line, with the manager switches,
        /// role text and color.
        /// </summary>
        private void SetDanmuManagerStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            ChatMessage chat = showItem.danmu as ChatMessage;
            ItemFullScreenListSetting.ShowItem.Function.Danmu danmuSetting = fullScreenSetting.FunctSetting.DanmuSetting;
            string danmu = string.Empty;
            //用户信息处理
            foreach (string formatKey in AppBLL.GetFormatArray(danmuSetting.ManagerFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("icon")))
                {
                    if (danmuSetting.IsManagerIcon)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("role")))
                {
                    if (danmuSetting.IsManagerRole)
                    {
                        danmu += Encrypt.TEXT("[房管]");
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("level")))
                {
                    if (danmuSetting.IsManagerLevel)
                    {
                        string textLevel = chat.FromUser.Grade == null ? string.Empty : chat.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(textLevel))
                        {
                            textLevel = string.Format("[{0}]", textLevel);
                            danmu += textLevel;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (danmuSetting.IsManagerRankRoom)
                    {
                        string titleTxt = string.Empty;
                        if (chat.FromUser.Titles != null && chat.FromUser.Titles.Count > 0)
                        {
                            foreach (UserTitle title in chat.FromUser.Titles)
                            {
                                if (!_clientProxy.IsChatTitleWithLevel || string.IsNullOrEmpty(title.Level))
                                {
                                    titleTxt += string.Format("[{0}]", title.Title);
                                }
                                else
                                {
                                    titleTxt += string.Format("[{0}-{1}]", title.Title, title.Level);
                                }
                            }
                        }
                        danmu += titleTxt;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (danmuSetting.IsManagerRankLord)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vip")))
                {
                    if (danmuSetting.IsManagerVIP)
                    {
                        if (!string.IsNullOrEmpty(chat.FromUser.Vip))
                        {
                            string vip = string.Format("[{0}]", chat.FromUser.Vip);
                            danmu += vip;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (danmuSetting.IsManagerName)
                    {
                        danmu += chat.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("content")))
                {
                    if (danmuSetting.IsManagerContent)
                    {
                        danmu += chat.Text;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (danmuSetting.IsManagerTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = danmuSetting.ManagerDanmuColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Anchor chat line: same token handling as the audience line, with the anchor switches,
        /// role text and color.
        /// </summary>
        private void SetDanmuAnchorStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            ChatMessage chat = showItem.danmu as ChatMessage;
            ItemFullScreenListSetting.ShowItem.Function.Danmu danmuSetting = fullScreenSetting.FunctSetting.DanmuSetting;
            string danmu = string.Empty;
            //用户信息处理
            foreach (string formatKey in AppBLL.GetFormatArray(danmuSetting.AnchorFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("icon")))
                {
                    if (danmuSetting.IsAnchorIcon)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("role")))
                {
                    if (danmuSetting.IsAnchorRole)
                    {
                        danmu += Encrypt.TEXT("[主播]");
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("level")))
                {
                    if (danmuSetting.IsAnchorLevel)
                    {
                        string textLevel = chat.FromUser.Grade == null ? string.Empty : chat.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(textLevel))
                        {
                            textLevel = string.Format("[{0}]", textLevel);
                            danmu += textLevel;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (danmuSetting.IsAnchorRankRoom)
                    {
                        string titleTxt = string.Empty;
                        if (chat.FromUser.Titles != null && chat.FromUser.Titles.Count > 0)
                        {
                            foreach (UserTitle title in chat.FromUser.Titles)
                            {
                                if (!_clientProxy.IsChatTitleWithLevel || string.IsNullOrEmpty(title.Level))
                                {
                                    titleTxt += string.Format("[{0}]", title.Title);
                                }
                                else
                                {
                                    titleTxt += string.Format("[{0}-{1}]", title.Title, title.Level);
                                }
                            }
                        }
                        danmu += titleTxt;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (danmuSetting.IsAnchorRankLord)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vip")))
                {
                    if (danmuSetting.IsAnchorVIP)
                    {
                        if (!string.IsNullOrEmpty(chat.FromUser.Vip))
                        {
                            string vip = string.Format("[{0}]", chat.FromUser.Vip);
                            danmu += vip;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (danmuSetting.IsAnchorName)
                    {
                        danmu += chat.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("content")))
                {
                    if (danmuSetting.IsAnchorContent)
                    {
                        danmu += chat.Text;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (danmuSetting.IsAnchorTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = danmuSetting.AnchorDanmuColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Super chat line. Only the role, sender, content and time keys are recognised, so level,
        /// vip, rankroom, icon or ranklord tokens in SuperFormat fall to the last branch and are
        /// appended as their key text.
        /// </summary>
        private void SetDanmuSuperStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            ChatMessage chat = showItem.danmu as ChatMessage;
            ItemFullScreenListSetting.ShowItem.Function.Danmu danmuSetting = fullScreenSetting.FunctSetting.DanmuSetting;
            string danmu = string.Empty;
            //用户信息处理
            foreach (string formatKey in AppBLL.GetFormatArray(danmuSetting.SuperFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("icon")))
                {
                    if (danmuSetting.IsSuperIcon)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("role")))
                {
                    if (danmuSetting.IsSuperRole)
                    {
                        danmu += Encrypt.TEXT("[超管]");
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (danmuSetting.IsSuperName)
                    {
                        danmu += chat.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("content")))
                {
                    if (danmuSetting.IsSuperContent)
                    {
                        danmu += chat.Text;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (danmuSetting.IsSuperTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = danmuSetting.SuperDanmuColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Free gift line from FreeFormat. The gift entity is looked up once before the loop for
        /// the name key. The title key is consumed and adds nothing; tokens this method does not
        /// know, such as role or content, are appended as their text.
        /// </summary>
        private void SetGiftFreeStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            SendGiftMessage gift = showItem.danmu as SendGiftMessage;
            ItemFullScreenListSetting.ShowItem.Function.Gift giftSetting = fullScreenSetting.FunctSetting.GiftSetting;
            Gift giftEle = GiftBLL.GetGiftById(gift.GiftId);//获取礼物元素
            string danmu = string.Empty;
            foreach (string formatKey in AppBLL.GetFormatArray(giftSetting.FreeFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("level")))
                {
                    if (giftSetting.IsFreeUserLevel)
                    {
                        string textLevel = gift.FromUser.Grade == null ? string.Empty : gift.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(textLevel))
                        {
                            textLevel = string.Format("[{0}]", textLevel);
                            danmu += textLevel;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (formatKey.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (giftSetting.IsFreeRoomRank)
                    {
                        string titleTxt = string.Empty;
                        if (gift.FromUser.Titles != null && gift.FromUser.Titles.Count > 0)
                        {
                            foreach (UserTitle title in gift.FromUser.Titles)
                            {
                                // Gift lines use the proxy's gift title flag, not the chat one.
                                if (!_clientProxy.IsGiftTitleWithLevel || string.IsNullOrEmpty(title.Level))
                                {
                                    titleTxt += string.Format("[{0}]", title.Title);
                                }
                                else
                                {
                                    titleTxt += string.Format("[{0}-{1}]", title.Title, title.Level);
                                }
                            }
                        }
                        danmu += titleTxt;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (giftSetting.IsFreeRankLord)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vip")))
                {
                    if (giftSetting.IsFreeVip)
                    {
                        if (!string.IsNullOrEmpty(gift.FromUser.Vip))
                        {
                            string vip = string.Format("[{0}]", gift.FromUser.Vip);
                            danmu += vip;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (giftSetting.IsFreeUserName)
                    {
                        danmu += gift.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("num")))
                {
                    if (giftSetting.IsFreeNumber)
                    {
                        // The number part shows gift.Count, while the price filter used Combo and
                        // ActualCount.
                        string giftNum = string.Format(Encrypt.TEXT("{0}"), gift.Count);
                        danmu += giftNum;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("gift")))
                {
                    if (giftSetting.IsFreeName)
                    {
                        // The name falls back in order: the gift's Nickname, its Name when
                        // Nickname is empty, and the raw GiftId when GiftBLL does not know the
                        // gift.
                        string giftName = giftEle == null ? gift.GiftId : string.IsNullOrEmpty(giftEle.Nickname) ? giftEle.Name : giftEle.Nickname;
                        danmu += giftName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("combo")))
                {
                    if (giftSetting.IsFreeCombo)
                    {
                        // Combo is shown as ×N only above 1: combo 3 adds ×3, combo 1 adds
                        // nothing.
                        if (gift.Combo > 1)
                        {
                            string comboShow = string.Format("×{0}", gift.Combo);
                            danmu += comboShow;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (giftSetting.IsFreeTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = giftSetting.FreeColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Paid gift line: same steps as the free gift line, with the Pay switches, PayFormat and
        /// PayColor.
        /// </summary>
        private void SetGiftPayStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            SendGiftMessage gift = showItem.danmu as SendGiftMessage;
            ItemFullScreenListSetting.ShowItem.Function.Gift giftSetting = fullScreenSetting.FunctSetting.GiftSetting;
            Gift giftEle = GiftBLL.GetGiftById(gift.GiftId);//获取礼物元素
            string danmu = string.Empty;
            foreach (string formatKey in AppBLL.GetFormatArray(giftSetting.PayFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("level")))
                {
                    if (giftSetting.IsPayUserLevel)
                    {
                        string textLevel = gift.FromUser.Grade == null ? string.Empty : gift.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(textLevel))
                        {
                            textLevel = string.Format("[{0}]", textLevel);
                            danmu += textLevel;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (formatKey.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (giftSetting.IsPayRoomRank)
                    {
                        string titleTxt = string.Empty;
                        if (gift.FromUser.Titles != null && gift.FromUser.Titles.Count > 0)
                        {
                            foreach (UserTitle title in gift.FromUser.Titles)
                            {
                                if (!_clientProxy.IsGiftTitleWithLevel || string.IsNullOrEmpty(title.Level))
                                {
                                    titleTxt += string.Format("[{0}]", title.Title);
                                }
                                else
                                {
                                    titleTxt += string.Format("[{0}-{1}]", title.Title, title.Level);
                                }
                            }
                        }
                        danmu += titleTxt;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (giftSetting.IsPayRankLord)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vip")))
                {
                    if (giftSetting.IsPayVip)
                    {
                        if (!string.IsNullOrEmpty(gift.FromUser.Vip))
                        {
                            string vip = string.Format("[{0}]", gift.FromUser.Vip);
                            danmu += vip;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (giftSetting.IsPayUserName)
                    {
                        danmu += gift.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("num")))
                {
                    if (giftSetting.IsPayNumber)
                    {
                        string giftNum = string.Format(Encrypt.TEXT("{0}"), gift.Count);
                        danmu += giftNum;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("gift")))
                {
                    if (giftSetting.IsPayName)
                    {
                        string giftName = giftEle == null ? gift.GiftId : string.IsNullOrEmpty(giftEle.Nickname) ? giftEle.Name : giftEle.Nickname;
                        danmu += giftName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("combo")))
                {
                    if (giftSetting.IsPayCombo)
                    {
                        if (gift.Combo > 1)
                        {
                            string comboShow = string.Format("×{0}", gift.Combo);
                            danmu += comboShow;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (giftSetting.IsPayTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = giftSetting.PayColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Join line for every non-super role. Besides the user parts it handles vehicle and action
        /// keys, whose names GiftBLL resolves from the message's TransportId and ActionId.
        /// </summary>
        private void SetJoinNormalStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            JoinRoomMessage join = showItem.danmu as JoinRoomMessage;
            ItemFullScreenListSetting.ShowItem.Function.Join joinSetting = fullScreenSetting.FunctSetting.JoinSetting;
            string danmu = string.Empty;
            //全屏种类
            foreach (string formatKey in AppBLL.GetFormatArray(joinSetting.JoinFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("role")))
                {
                    if (joinSetting.IsRole)
                    {
                        // The role part is the enum name in brackets, for example [Audience], not
                        // the fixed bracketed role texts used for chat lines.
                        string role = string.Format("[{0}]", join.FromUser.Role.ToString());
                        danmu += role;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("level")))
                {
                    if (joinSetting.IsLevel)
                    {
                        string textLevel = join.FromUser.Grade == null ? string.Empty : join.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(textLevel))
                        {
                            textLevel = string.Format("[{0}]", textLevel);
                            danmu += textLevel;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (formatKey.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (joinSetting.IsRoomRank)
                    {
                        string titleTxt = string.Empty;
                        if (join.FromUser.Titles != null && join.FromUser.Titles.Count > 0)
                        {
                            foreach (UserTitle title in join.FromUser.Titles)
                            {
                                // Join lines use the proxy's join title flag.
                                if (!_clientProxy.IsJoinTitleWithLevel || string.IsNullOrEmpty(title.Level))
                                {
                                    titleTxt += string.Format("[{0}]", title.Title);
                                }
                                else
                                {
                                    titleTxt += string.Format("[{0}-{1}]", title.Title, title.Level);
                                }
                            }
                        }
                        danmu += titleTxt;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (joinSetting.IsRankLord)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vip")))
                {
                    if (joinSetting.IsVip)
                    {
                        if (!string.IsNullOrEmpty(join.FromUser.Vip))
                        {
                            string vip = string.Format("[{0}]", join.FromUser.Vip);
                            danmu += vip;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (joinSetting.IsUser)
                    {
                        danmu += join.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vehicle")))
                {
                    if (joinSetting.IsVehicle)
                    {
                        string transportName = GiftBLL.GetJoinTransportName(join.TransportId);
                        danmu += transportName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("action")))
                {
                    if (joinSetting.IsJoinAct)
                    {
                        string actionName = GiftBLL.GetJoinActionName(join.ActionId);
                        danmu += actionName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (joinSetting.IsJoinTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = joinSetting.JoinColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Super join line; only role, sender and time keys are recognised, and every other token
        /// is appended as its text.
        /// </summary>
        private void SetJoinSuperStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            JoinRoomMessage join = showItem.danmu as JoinRoomMessage;
            ItemFullScreenListSetting.ShowItem.Function.Join joinSetting = fullScreenSetting.FunctSetting.JoinSetting;
            string danmu = string.Empty;
            //全屏种类
            foreach (string formatKey in AppBLL.GetFormatArray(joinSetting.SuperFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("role")))
                {
                    if (joinSetting.IsSuperRole)
                    {
                        danmu += Encrypt.TEXT("[超管]");
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (joinSetting.IsSuperUser)
                    {
                        danmu += join.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (joinSetting.IsSuperJoinTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = joinSetting.SuperColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Follow line from FollowFormat in the follow content color; role shows the enum name,
        /// titles use the proxy's follow title flag, and there is no content key.
        /// </summary>
        private void SetFollowStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            FollowMessage follow = showItem.danmu as FollowMessage;
            ItemFullScreenListSetting.ShowItem.Function.Follow followSetting = fullScreenSetting.FunctSetting.FollowSetting;
            string danmu = string.Empty;
            //全屏种类
            foreach (string formatKey in AppBLL.GetFormatArray(followSetting.FollowFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("role")))
                {
                    if (followSetting.IsRole)
                    {
                        string role = string.Format("[{0}]", follow.FromUser.Role.ToString());
                        danmu += role;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("level")))
                {
                    if (followSetting.IsLevel)
                    {
                        string textLevel = follow.FromUser.Grade == null ? string.Empty : follow.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(textLevel))
                        {
                            textLevel = string.Format("[{0}]", textLevel);
                            danmu += textLevel;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (formatKey.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (followSetting.IsRoomRank)
                    {
                        string titleTxt = string.Empty;
                        if (follow.FromUser.Titles != null && follow.FromUser.Titles.Count > 0)
                        {
                            foreach (UserTitle title in follow.FromUser.Titles)
                            {
                                if (!_clientProxy.IsFollowTitleWithLevel || string.IsNullOrEmpty(title.Level))
                                {
                                    titleTxt += string.Format("[{0}]", title.Title);
                                }
                                else
                                {
                                    titleTxt += string.Format("[{0}-{1}]", title.Title, title.Level);
                                }
                            }
                        }
                        danmu += titleTxt;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (followSetting.IsRankLord)
                    {
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vip")))
                {
                    if (followSetting.IsVip)
                    {
                        if (!string.IsNullOrEmpty(follow.FromUser.Vip))
                        {
                            string vip = string.Format("[{0}]", follow.FromUser.Vip);
                            danmu += vip;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (followSetting.IsUser)
                    {
                        danmu += follow.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (followSetting.IsFollowTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = followSetting.ContentColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        /// <summary>
        /// Sign-in line. danmu is used directly as the UserDanmu it is held as, and room titles use
        /// the proxy's chat title flag.
        /// </summary>
        private void SetSignInStyle(ShowItem showItem, ItemFullScreenListSetting.ShowItem fullScreenSetting)
        {
            UserDanmu signIn = showItem.danmu;
            ItemFullScreenListSetting.ShowItem.Function.SignIn signInSetting = fullScreenSetting.FunctSetting.SignInSetting;
            string danmu = string.Empty;
            //全屏种类
            foreach (string formatKey in AppBLL.GetFormatArray(signInSetting.SignInFormat))
            {
                if (formatKey.Equals(Encrypt.TEXT("role")))
                {
                    if (signInSetting.IsRole)
                    {
                        string role = string.Format("[{0}]", signIn.FromUser.Role.ToString());
                        danmu += role;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("level")))
                {
                    if (signInSetting.IsLevel)
                    {
                        string textLevel = signIn.FromUser.Grade == null ? string.Empty : signIn.FromUser.Grade.Text;
                        if (!string.IsNullOrEmpty(textLevel))
                        {
                            textLevel = string.Format("[{0}]", textLevel);
                            danmu += textLevel;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("title")))
                {

                }
                else if (formatKey.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (signInSetting.IsRoomRank)
                    {
                        string titleTxt = string.Empty;
                        if (signIn.FromUser.Titles != null && signIn.FromUser.Titles.Count > 0)
                        {
                            foreach (UserTitle title in signIn.FromUser.Titles)
                            {
                                if (!_clientProxy.IsChatTitleWithLevel || string.IsNullOrEmpty(title.Level))
                                {
                                    titleTxt += string.Format("[{0}]", title.Title);
                                }
                                else
                                {
                                    titleTxt += string.Format("[{0}-{1}]", title.Title, title.Level);
                                }
                            }
                        }
                        danmu += titleTxt;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (signInSetting.IsRankLord)
                    {

                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("vip")))
                {
                    if (signInSetting.IsVip)
                    {
                        if (!string.IsNullOrEmpty(signIn.FromUser.Vip))
                        {
                            string vip = string.Format("[{0}]", signIn.FromUser.Vip);
                            danmu += vip;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("sender")))
                {
                    if (signInSetting.IsUser)
                    {
                        danmu += signIn.FromUser.NickName;
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("content")))
                {
                    if (signInSetting.IsContent)
                    {
                        // The dedicated signInMessage wins when present. Otherwise the general
                        // message is appended and a fixed marker text is removed; Replace runs
                        // over the whole line built so far, so it also strips that text from parts
                        // appended before, such as the nickname.
                        if (string.IsNullOrEmpty(showItem.signInMessage))
                        {
                            danmu += showItem.message;
                            danmu = danmu.Replace(Encrypt.TEXT("已签到"), "");
                        }
                        else
                        {
                            danmu += showItem.signInMessage;
                        }
                    }
                }
                else if (formatKey.Equals(Encrypt.TEXT("time")))
                {
                    if (signInSetting.IsSignInTime)
                    {
                        string timeFormat = DateTimeBLL.GetTimeHHMMSSNow();
                        danmu += timeFormat;
                    }
                }
                else
                {
                    danmu += formatKey;
                }
            }
            //获取blockid
            string blockId = string.Empty;
            blockList.TryGetValue(fullScreenSetting.Guid, out blockId);
            string colorStr = signInSetting.ContentColor;
            SendDanmu(blockId, colorStr, danmu);
        }
        #endregion

        #region internal->SendMess
        /// <summary>
        /// Sends one status row to the info unit of a block. The content goes out as given, without
        /// trimming or emoji conversion, and an empty row is sent too.
        /// </summary>
        private void SendInfo(string blockId, string colorStr, string content)
        {
            SendDanum sendDanum = new SendDanum();
            sendDanum.bid = blockId;
            sendDanum.unitId = "info";
            sendDanum.color = colorStr;
            sendDanum.content = content;
            List<SendDanum> list = new List<SendDanum>() { sendDanum };
            SendDanmuMessage(list);
        }
        /// <summary>
        /// Sends one formatted line to the danmu unit. The content is trimmed and then passed
        /// through EmojiBLL.ConvertFaceToText; an empty line is still sent.
        /// </summary>
        private void SendDanmu(string blockId, string colorStr, string content)
        {
            SendDanum sendDanum = new SendDanum();
            sendDanum.bid = blockId;
            sendDanum.unitId = "danmu";
            sendDanum.color = colorStr;
            sendDanum.content = EmojiBLL.ConvertFaceToText(content.Trim());
            List<SendDanum> list = new List<SendDanum>() { sendDanum };
            SendDanmuMessage(list);
        }
        #endregion
        private void SendDanmuMessage(List<SendDanum> list)
        {
            // Every line and info row goes out as its own one-item list through the proxy.
            _clientProxy.SendCaptureDanmu(list);
        }
        //--------------------------------------------弹幕输出线程End
        //--------------------------------------------发送数据到客户端Start
        /// <summary>
        /// 更新block数据
        /// </summary>
        public void SendUpdateMessage(BlockSetting blockSetting)
        {
            // Passes the setting straight to the proxy without touching the panel list or taking
            // the lock.
            _clientProxy.SendCaptureUpdateSetting(blockSetting);
        }

        /// <summary>
        /// 更新block位置
        /// </summary>
        /// <param name="blockId"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        public void SendPositionMessage(string blockId, int left, int top)
        {
            // Moves a block on the capture side only; the panel's stored style and BlockSetting
            // position stay as they were.
            _clientProxy.SendCapturePosition(blockId, left, top);
        }
        //--------------------------------------------发送数据到客户端End

        internal void AddNewDanmuModel(ItemFullScreenListSetting.ShowItem item)
        {
            // Same steps as one iteration of InitDanmuShowList for a single setting; the bid is
            // filled later by OnCatureRespReceive. An existing panel with the same Guid is not
            // checked for, so adding it again gives two panels that share one blockList entry.
            semaphore.WaitOne();
            try
            {
                BlockSetting blockSetting = GetFullScreenBlock(item);
                FullScreenDanmuShowModel fullScreenDanmuShowModel = new FullScreenDanmuShowModel(item, blockSetting);
                danmuShowList.Add(fullScreenDanmuShowModel);
                _clientProxy.SendCaptureNewSetting(blockSetting);
            }
            catch (Exception ex)
            {
                // Caught so the release below still runs; the panel may already be in the list if
                // the send failed.
                Log.Write(ex.Message, Log.LogType.Error);
                Console.WriteLine("--------FullScreenAddDanmuModel" + ex.Message);
            }
            semaphore.Release();
        }

        /// <summary>
        /// Removes the first panel whose setting Name equals tabName, matching by name rather than
        /// Guid, and asks the capture client to delete its block.
        /// </summary>
        public void RemoveDanmuModel(string tabName)
        {
            semaphore.WaitOne();
            //根据tabName找出弹幕Model并清除掉
            for (int i = 0; i < danmuShowList.Count; i++)
            {
                FullScreenDanmuShowModel danmuShowModel = danmuShowList[i];
                if (danmuShowModel.fullScreenSetting.Name.Equals(tabName))
                {
                    // Breaking right after Remove keeps the loop index valid; only one panel is
                    // removed even if several share the name.
                    danmuShowList.Remove(danmuShowModel);
                    // Uses the bid stored in the model's BlockSetting, which is still empty if the
                    // capture reply has not arrived. The blockList entry for that Guid stays.
                    SendDeleteBlockMessage(danmuShowModel.blockSetting.bid);
                    break;
                }
            }
            semaphore.Release();
        }


        /// <summary>
        /// Drops every panel and sends a delete for each id in blockList. blockList keeps its
        /// entries, so a later clear sends the same deletes again, and ids of panels removed
        /// earlier are included.
        /// </summary>
        public void ClearShowList()
        {
            semaphore.WaitOne();
            danmuShowList.Clear();
            foreach (string bid in blockList.Values)
            {
                SendDeleteBlockMessage(bid);
            }
            semaphore.Release();
        }
        //--------------------------------------------删除某个block

        /// <summary>
        /// 删除block数据
        /// </summary>
        public void SendDeleteBlockMessage(string blockId)
        {
            // Sends the delete straight through the proxy, with no lock and no change to the panel
            // list or blockList.
            _clientProxy.SendCaptureDeleteSetting(blockId);
        }
    }
}
