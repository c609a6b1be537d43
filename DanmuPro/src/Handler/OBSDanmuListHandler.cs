/*
 * Keeps one display model per configured OBS list overlay and filters incoming live-room events
 * (chat, gifts, joins, follows, sign-ins and notices) against each overlay's own settings.
 * Accepted events are rendered to HTML fragments and pushed to the overlays as JSON over the Fleck
 * WebSocket server. Batches enter through OnDanmuListReceive: it applies setting changes first,
 * then HandleDanmu queues a copy of each accepted item into every matching model's needShowList. A
 * background loop started by StartObsDanmuList runs about every 50 ms, drains unread items,
 * renders each type with its merge builder and sends it. The same loop sends a room, OBS and PC
 * statistics panel at most once a second per overlay. StartObsDanmuList must run before events
 * arrive, and one single-slot semaphore guards danmuShowList and every queue across the receive
 * path, the loop and the add, remove and clear methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calabash.Platform.Model;
using System.IO;
using System.Windows;
using DanmuPro.Distribute;
using DanmuPro.ViewBLL;
using DanmuPro.BLL;
using static DanmuPro.Model.ObsSettingModel;
using DanmuPro.Model.Storage;
using Newtonsoft.Json;
using CalabashTools;
using Fleck;
using DanmuPro.Model;
using DanmuPro.Conf;

namespace DanmuPro.Handler
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
    /// <summary>
    /// Owns the list of overlay models and the single worker loop that renders them. Other code
    /// feeds it events and overlay changes through the internal and public methods.
    /// </summary>
    public class OBSDanmuListHandler
    {
        /// <summary>
        /// Upper bound on each model's queue. When an add pushes the count past it, the oldest 50
        /// entries are dropped at once. For example, 101 entries shrink to 51, so the queue never
        /// grows beyond 101 even briefly.
        /// </summary>
        private const int MAX_SHOWLIST_COUNT = 100;

        /// <summary>
        /// Taken once in the constructor and used for grade lookups, the title-with-level flags and
        /// the running room totals. A few spots call ClientProxy.Instance() directly instead.
        /// </summary>
        private ClientProxy _clientProxy;

        /// <summary>
        /// One model per overlay, in the order the settings list gave them or in the order they
        /// were added later. Every read or write of this list and of each model's needShowList
        /// should hold the semaphore, because the worker loop iterates it on another thread.
        /// </summary>
        internal List<OBSDanmuShowModel> danmuShowList = new List<OBSDanmuShowModel>();

        /// <summary>
        /// Initial count 1 and maximum 1, so it behaves as a mutex that is not bound to a thread.
        /// Unlike lock, it is not re-entrant: a method holding it must not call another method here
        /// that also waits on it, or the thread blocks itself.
        /// </summary>
        private Semaphore semaphore = new Semaphore(1, 1);

        /// <summary>
        /// Only captures the client proxy. The model list starts empty until StartObsDanmuList or
        /// AddNewDanmuModel fills it.
        /// </summary>
        public OBSDanmuListHandler()
        {
            _clientProxy = ClientProxy.Instance();
        }

        /// <summary>
        /// 监听OBS弹幕
        /// </summary>
        private void MainWindow_OnOBSDanmuListDistribute(object sender, OBSDanmuMessageEventArgs e)
        {
            // A null event is ignored without logging.
            if (e == null) { return; }
            // Any exception aborts the rest of this batch. Items after the failing one are not
            // queued, but items already queued stay queued.
            try
            {
                // Settings go first so that the danmus in the same event are filtered with the
                // updated settings. An empty settings list is skipped, so it cannot clear
                // anything.
                if (e.obsListSetting != null && e.obsListSetting.list != null && e.obsListSetting.list.Count != 0)
                {
                    HandleSetting(e.obsListSetting);
                }
                // Each non-null item is filtered and queued separately. Each HandleDanmu call
                // takes and releases the semaphore on its own, so the worker loop can run between
                // two items of the same batch.
                if (e.danmus != null && e.danmus.Count != 0)
                {
                    foreach (ShowItem showItem in e.danmus)
                    {
                        if (showItem != null)
                        {
                            HandleDanmu(showItem);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Only the message is logged. The stack trace goes to the console.
                Log.Write(err.Message, Log.LogType.ERROR);
                System.Console.WriteLine("--------------OnOBSDanmuListDistribute:" + err.StackTrace);
            }
        }

        /// <summary>
        /// Entry point used by the event distribution code. It applies the optional overlay
        /// settings, then pushes each danmu through HandleDanmu, all in the calling thread.
        /// </summary>
        internal void OnDanmuListReceive(OBSDanmuMessageEventArgs e)
        {
            // A null event is ignored.
            if (e == null) { return; }
            try
            {
                // Settings are applied before items so the filters below already see the new
                // values. HandleSetting releases the semaphore before HandleDanmu takes it again,
                // which keeps the non-reentrant semaphore from deadlocking.
                if (e.obsListSetting != null && e.obsListSetting.list != null && e.obsListSetting.list.Count != 0)
                {
                    HandleSetting(e.obsListSetting);
                }
                // Null entries inside the batch are skipped one by one rather than aborting the
                // batch.
                if (e.danmus != null && e.danmus.Count != 0)
                {
                    foreach (ShowItem showItem in e.danmus)
                    {
                        if (showItem != null)
                        {
                            HandleDanmu(showItem);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Any failure, including a cast mismatch inside the filters, ends up here. Items
                // after the failing one are dropped, but earlier ones stay queued.
                Log.Write(err.Message, Log.LogType.ERROR);
                System.Console.WriteLine("--------------OnOBSDanmuListReceive:" + err.StackTrace);
            }
        }

        /// <summary>
        /// 处理修改配置
        /// </summary>
        private void HandleSetting(ItemObsListSetting obsListSetting)
        {
            // Held for the whole batch so the worker loop never renders with a half-applied set of
            // overlay settings.
            semaphore.WaitOne();
            try
            {
                // Each incoming setting is matched to an existing model by Guid. Settings are
                // never added or removed here; that happens in AddNewDanmuModel and
                // RemoveDanmuModel.
                foreach (ItemObsListSetting.ShowItem si in obsListSetting.list)
                {
                    // An unknown Guid returns -1 and that setting is silently ignored. If two
                    // models shared a Guid, only the first would be updated.
                    int i = IndexOfSetting(si.Guid);
                    if (i != -1)
                    {
                        // The model keeps its needShowList, so queued but unrendered items are
                        // drawn with the new style and format on the next tick.
                        danmuShowList[i].obsSetting = si;
                    }
                }
            }
            catch (Exception err)
            {
                Log.Write(err.Message, Log.LogType.ERROR);
                System.Console.WriteLine("------HandleSetting:" + err.Message);
            }
            // Released after the catch as well, so a logged failure still frees the worker loop.
            semaphore.Release();
        }

        /// <summary>
        /// Linear search for the first model whose setting Guid equals the argument, or -1 if none.
        /// It reads danmuShowList without locking, so callers must already hold the semaphore.
        /// </summary>
        private int IndexOfSetting(string guid) 
        {
            int index = -1;
            for (int i = 0; i < danmuShowList.Count; i++) 
            {
                // Compares with string.Equals, an ordinal and case-sensitive match. A model whose
                // setting Guid is null would throw here.
                if (danmuShowList[i].obsSetting.Guid.Equals(guid)) 
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// 处理弹幕信息
        /// </summary>
        private void HandleDanmu(ShowItem showItem)
        {
            // Held for the whole fan-out so the worker loop never sees a model halfway through
            // trimming.
            semaphore.WaitOne();
            try
            {
            // Every overlay judges the item independently, so one event can land in several queues
            // or in none.
            for (int i = 0; i < danmuShowList.Count; i++)
            {
                OBSDanmuShowModel model = danmuShowList[i];
                // The function settings are read per model, because each overlay has its own
                // filters.
                ItemObsListSetting.ShowItem.Function func = model.obsSetting.FunctSetting;

                // Starts as accepted. A type that matches none of the branches below is queued by
                // default, limited only by IsStarting.
                bool isAdd = true;
                // Text, Error, Warning and Notice are the four notice-style types, governed only
                // by the notice menu settings.
                if (showItem.type == ShowItem.Type.Text || showItem.type == ShowItem.Type.Error || showItem.type == ShowItem.Type.Warning || showItem.type == ShowItem.Type.Notice)
                {
                    // With the notice menu off, every one of the four notice types is rejected.
                    if (func.NoticeSetting.IsNoticeMenu)
                    {
                        // Plain text and notices share the IsInfo switch. Errors and warnings each
                        // have their own switch.
                        if (showItem.type == ShowItem.Type.Text || showItem.type == ShowItem.Type.Notice)
                        {
                            isAdd = func.NoticeSetting.IsInfo;
                        }
                        else if (showItem.type == ShowItem.Type.Error)
                        {
                            isAdd = func.NoticeSetting.IsErr;
                        }
                        else if (showItem.type == ShowItem.Type.Warning)
                        {
                            isAdd = func.NoticeSetting.IsWarning;
                        }
                    }
                    else
                    {
                        isAdd = false;
                    }
                }
                else if (showItem.type == ShowItem.Type.Chat)
                {
                    // The Chat type is expected to carry a ChatMessage. If it does not, the as
                    // cast yields null and FilterChat throws while reading its sender, which
                    // aborts the rest of the batch in the caller.
                    ChatMessage chat = showItem.danmu as ChatMessage;
                    isAdd = FilterChat(chat, func);
                }
                else if (showItem.type == ShowItem.Type.Gift)
                {
                    // Gift filtering needs a SendGiftMessage for price, combo and free checks. A
                    // mismatched payload becomes null here.
                    SendGiftMessage gift = showItem.danmu as SendGiftMessage;
                    isAdd = FilterGift(gift, func);
                }
                else if (showItem.type == ShowItem.Type.Join)
                {
                    // Join filtering needs JoinRoomMessage; it reads only the sender here.
                    JoinRoomMessage join = showItem.danmu as JoinRoomMessage;
                    isAdd = FilterJoin(join, func);
                }
                else if (showItem.type == ShowItem.Type.Follow)
                {
                    // Follow filtering needs FollowMessage; it reads only the sender here.
                    FollowMessage follow = showItem.danmu as FollowMessage;
                    isAdd = FilterFollow(follow, func);
                }
                else if (showItem.type == ShowItem.Type.SignIn)
                {
                    // Sign-ins use the base UserDanmu directly, with no cast, because the filter
                    // only reads FromUser.
                    UserDanmu signIn = showItem.danmu;
                    isAdd = FilterSignIn(signIn, func);
                }

                // Checked after the type filters, so an overlay that is not started receives
                // nothing whatever its filters say.
                if (!model.obsSetting.IsStarting)
                {
                    isAdd = false;
                }
                if (isAdd)
                {
                    // Each overlay gets its own shallow copy, so marking the item as read for one
                    // overlay does not hide it from another. The danmu payload object is still
                    // shared.
                    ShowItem newItem = GetNewItem(showItem);
                    model.needShowList.Add(newItem);
                    // Trimming happens right after the add, so the count peaks at 101 and then
                    // drops to 51.
                    if (model.needShowList.Count > MAX_SHOWLIST_COUNT)
                    {
                        // A fixed batch of 50 rather than just the overflow, so the trim runs
                        // roughly once per 50 adds instead of on every add.
                        int removeCount = 50;
                        for (int j = 0; j < removeCount; j++)
                        {
                            model.needShowList[j] = null;
                        }
                        model.needShowList.RemoveRange(0, removeCount);
                    }
                }
            }
            }
            finally
            {
                // The finally block guarantees release even when a filter throws, so the worker
                // loop is not starved.
                semaphore.Release();
            }
        }

        /// <summary>
        /// Chat filter: every enabled rule can only turn the result false, none can turn it back
        /// on, and all rules are evaluated with no early exit. A message passes only if the danmu
        /// menu is on and it clears every enabled rule.
        /// </summary>
        private bool FilterChat(ChatMessage chat, ItemObsListSetting.ShowItem.Function functSetting)
        {
            // Starts as accepted. The rules below only veto.
            bool isAdd = true;
            // With the danmu menu off, every chat is rejected for this overlay.
            if (functSetting.DanmuSetting.IsDanmuMenu)
            {
                // The VIP-only rule defers to MainViewBLL's list. Membership is decided there, not
                // here.
                if (functSetting.DanmuSetting.IsOnlyVip && !MainViewBLL.IsInViplist(chat))
                {
                    isAdd = false;
                }
                // The rule needs a text strictly longer than LimitLength. With a limit of 5,
                // "hello" (5 characters) is rejected and "hello!" (6) passes.
                if (functSetting.DanmuSetting.IsOnlyLength && chat.Text.Length <= functSetting.DanmuSetting.LimitLength)
                {
                    isAdd = false;
                }
                // The prefix rule applies only when a prefix is configured. The single-argument
                // StartsWith uses the current culture's comparison.
                if (functSetting.DanmuSetting.IsOnlyStart && !string.IsNullOrEmpty(functSetting.DanmuSetting.LimitStart) && !chat.Text.StartsWith(functSetting.DanmuSetting.LimitStart))
                {
                    isAdd = false;
                }
                // The sender role is read once and reused by the role filter and by the Show
                // switches below.
                Calabash.Platform.Model.UserRole role = chat.FromUser.Role;
                // The role filter is a blacklist: each enabled flag excludes that role. With
                // IsRoleFilter off, these flags are ignored.
                if (functSetting.DanmuSetting.IsRoleFilter)
                {
                    if (functSetting.DanmuSetting.IsAnchorFilter && role == Calabash.Platform.Model.UserRole.ANCHOR)
                    {
                        isAdd = false;
                    }
                    if (functSetting.DanmuSetting.IsManagerFilter && role == Calabash.Platform.Model.UserRole.MANAGER)
                    {
                        isAdd = false;
                    }
                    if (functSetting.DanmuSetting.IsSuperFilter && role == Calabash.Platform.Model.UserRole.SUPER)
                    {
                        isAdd = false;
                    }
                    if (functSetting.DanmuSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.AUDIENCE)
                    {
                        isAdd = false;
                    }
                }
                // The minimum level compares the sender's grade level with the level that GradeBLL
                // resolves from the configured list.
                if (functSetting.DanmuSetting.IsMinLevel)
                {
                    // A sender with a grade is rejected only when strictly below the threshold, so
                    // a grade equal to the threshold passes.
                    if (chat.FromUser.Grade != null)
                    {
                        if (chat.FromUser.Grade.Level < GradeBLL.GetGrade(functSetting.DanmuSetting.MinLevelList, _clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                    else
                    {
                        // A sender without a grade is treated as holding the lowest grade. It is
                        // rejected only when the configured threshold is above the platform's
                        // minimum.
                        if (GradeBLL.GetGrade(functSetting.DanmuSetting.MinLevelList, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                }
                // Word shielding is delegated to ShieldBLL, using this overlay's word list.
                if (functSetting.DanmuSetting.IsWordFilter && ShieldBLL.IsShield(chat.Text, functSetting.DanmuSetting.Words))
                {
                    isAdd = false;
                }
                // The Show switches act independently of IsRoleFilter. Turning one off hides that
                // role even when the role filter is disabled.
                if (!functSetting.DanmuSetting.ShowAudience && role == Calabash.Platform.Model.UserRole.AUDIENCE)
                {
                    isAdd = false;
                }
                if (!functSetting.DanmuSetting.ShowAnchor && role == Calabash.Platform.Model.UserRole.ANCHOR)
                {
                    isAdd = false;
                }
                if (!functSetting.DanmuSetting.ShowSuper && role == Calabash.Platform.Model.UserRole.SUPER)
                {
                    isAdd = false;
                }
                if (!functSetting.DanmuSetting.ShowManager && role == Calabash.Platform.Model.UserRole.MANAGER)
                {
                    isAdd = false;
                }
            }
            else
            {
                // Menu off means no chat for this overlay.
                isAdd = false;
            }
            return isAdd;
        }

        /// <summary>
        /// Gift filter, built the same way as FilterChat: all enabled rules run, each can only
        /// veto, and the gift menu must be on.
        /// </summary>
        private bool FilterGift(SendGiftMessage gift, ItemObsListSetting.ShowItem.Function functSetting)
        {
            bool isAdd = true;
            // With the gift menu off, every gift is rejected.
            if (functSetting.GiftSetting.IsGiftMenu)
            {
                if (functSetting.GiftSetting.IsOnlyVip && !MainViewBLL.IsInViplist(gift))
                {
                    isAdd = false;
                }
                // The sender role is read once for the role rules.
                Calabash.Platform.Model.UserRole role = gift.FromUser.Role;
                if (functSetting.GiftSetting.IsRoleFilter)
                {
                    if (functSetting.GiftSetting.IsAnchorFilter && role == Calabash.Platform.Model.UserRole.ANCHOR)
                    {
                        isAdd = false;
                    }
                    if (functSetting.GiftSetting.IsManagerFilter && role == Calabash.Platform.Model.UserRole.MANAGER)
                    {
                        isAdd = false;
                    }
                    if (functSetting.GiftSetting.IsSuperFilter && role == Calabash.Platform.Model.UserRole.SUPER)
                    {
                        isAdd = false;
                    }
                    if (functSetting.GiftSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.AUDIENCE)
                    {
                        isAdd = false;
                    }
                }
                // Free gifts show only when IsFreeGift is on. This check is independent of the
                // paid-gift rules below.
                if (!functSetting.GiftSetting.IsFreeGift && gift.IsFree)
                {
                    isAdd = false;
                }
                // With IsPayGift on, paid gifts are allowed, subject to an optional value
                // threshold. With it off, the else branch rejects every paid gift.
                if (functSetting.GiftSetting.IsPayGift)
                {
                    // The value threshold applies only to paid gifts and only when IsShowPay is
                    // on.
                    if (functSetting.GiftSetting.IsShowPay && !gift.IsFree)
                    {
                        // If the gift is unknown, has no price list or no default currency is set,
                        // the threshold is skipped and the gift passes.
                        Gift g = GiftBLL.GetGiftById(gift.GiftId);
                        if (g != null && g.Prices != null && ClientProxy.Instance().DefaultCurrency != null)
                        {
                            // The name built here is not used further in this method.
                            string name = g.Nickname + "-";
                            string currencyType = ClientProxy.Instance().DefaultCurrency.Name;
                            decimal currenyPrice = 0;
                            // The price is the first entry whose currency name equals the default
                            // currency's name. If none matches, the price stays 0, so any positive
                            // Cost rejects the gift.
                            foreach (Money money in g.Prices)
                            {
                                if (money.Current.Name == currencyType)
                                {
                                    // The first matching currency wins; any later duplicates are
                                    // ignored.
                                    currenyPrice = money.Value;
                                    break;
                                }
                            }
                            // Cost is a double while prices are decimal, so the products are cast
                            // to double before comparing.
                            double cost = functSetting.GiftSetting.Cost;
                            // The gift is rejected only when both the combo value and the
                            // actual-count value fall below Cost. With price 2 and Cost 10, combo
                            // 3 gives 6 and ActualCount 5 gives 10, and 10 is not below 10, so it
                            // is kept.
                            if ((double)(gift.Combo * currenyPrice) < cost && (double)(gift.ActualCount * currenyPrice) < cost)
                            {
                                isAdd = false;
                            }
                        }
                    }
                }
                else if (!gift.IsFree)
                {
                    // Paid gifts are dropped when paid display is off.
                    isAdd = false;
                }
                // Same grade rule as chat: below the threshold is rejected, and no grade counts as
                // the platform minimum.
                if (functSetting.GiftSetting.IsMinLevel)
                {
                    if (gift.FromUser.Grade != null)
                    {
                        if (gift.FromUser.Grade.Level < GradeBLL.GetGrade(functSetting.GiftSetting.MinLevelList, _clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                    else
                    {
                        if (GradeBLL.GetGrade(functSetting.GiftSetting.MinLevelList, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                }
                // Merge mode picks exactly one kind of gift event. With IsGiftMerge on, only
                // events flagged HitTotal pass; with it off, only events without the flag pass, so
                // no gift event shows in both modes.
                if (functSetting.GiftSetting.IsGiftMerge)
                {
                    if (!gift.HitTotal)
                    {
                        isAdd = false;
                    }
                }
                else
                {
                    if (gift.HitTotal)
                    {
                        isAdd = false;
                    }
                }

            }
            else
            {
                isAdd = false;
            }
            return isAdd;
        }

        /// <summary>
        /// Join filter: the join menu must be on, then the VIP, role and level rules can veto.
        /// </summary>
        private bool FilterJoin(JoinRoomMessage join, ItemObsListSetting.ShowItem.Function functSetting)
        {
            bool isAdd = true;
            // With the join menu off, every join is rejected.
            if (functSetting.JoinSetting.IsJoinMenu)
            {
                if (functSetting.JoinSetting.IsOnlyVip && !MainViewBLL.IsInViplist(join))
                {
                    isAdd = false;
                }
                // The sender role is read once for the role rules.
                Calabash.Platform.Model.UserRole role = join.FromUser.Role;
                // The join role filter knows only manager, super and audience. An anchor join is
                // never excluded by role here.
                if (functSetting.JoinSetting.IsRoleFilter)
                {
                    if (functSetting.JoinSetting.IsManagerFilter && role == Calabash.Platform.Model.UserRole.MANAGER)
                    {
                        isAdd = false;
                    }
                    if (functSetting.JoinSetting.IsSuperFilter && role == Calabash.Platform.Model.UserRole.SUPER)
                    {
                        isAdd = false;
                    }
                    if (functSetting.JoinSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.AUDIENCE)
                    {
                        isAdd = false;
                    }
                }
                // Same grade rule as chat: below the threshold is rejected, and no grade counts as
                // the platform minimum.
                if (functSetting.JoinSetting.IsLevelLimit)
                {
                    if (join.FromUser.Grade != null)
                    {
                        if (join.FromUser.Grade.Level < GradeBLL.GetGrade(functSetting.JoinSetting.MinLevelList, _clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                    else
                    {
                        if (GradeBLL.GetGrade(functSetting.JoinSetting.MinLevelList, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                }
            }
            else
            {
                isAdd = false;
            }
            return isAdd;
        }

        /// <summary>
        /// Follow filter: the follow menu must be on, then the VIP, role and level rules can veto.
        /// </summary>
        private bool FilterFollow(FollowMessage follow, ItemObsListSetting.ShowItem.Function functSetting)
        {
            bool isAdd = true;
            if (functSetting.FollowSetting.IsFollowMenu)
            {
                if (functSetting.FollowSetting.IsOnlyVip && !MainViewBLL.IsInViplist(follow))
                {
                    isAdd = false;
                }
                Calabash.Platform.Model.UserRole role = follow.FromUser.Role;
                // The follow role filter covers only super and audience.
                if (functSetting.FollowSetting.IsRoleFilter)
                {
                    if (functSetting.FollowSetting.IsSuperFilter && role == Calabash.Platform.Model.UserRole.SUPER)
                    {
                        isAdd = false;
                    }
                    if (functSetting.FollowSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.AUDIENCE)
                    {
                        isAdd = false;
                    }
                }
                // Same grade threshold logic as the other filters.
                if (functSetting.FollowSetting.IsLevelLimit)
                {
                    if (follow.FromUser.Grade != null)
                    {
                        if (follow.FromUser.Grade.Level < GradeBLL.GetGrade(functSetting.FollowSetting.MinLevelList, _clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                    else
                    {
                        if (GradeBLL.GetGrade(functSetting.FollowSetting.MinLevelList, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                }
            }
            else
            {
                isAdd = false;
            }
            return isAdd;
        }

        /// <summary>
        /// Sign-in filter: the sign-in menu must be on, then the VIP, role and level rules can
        /// veto.
        /// </summary>
        private bool FilterSignIn(UserDanmu signIn, ItemObsListSetting.ShowItem.Function functSetting)
        {
            bool isAdd = true;
            if (functSetting.SignInSetting.IsSignInMenu)
            {
                if (functSetting.SignInSetting.IsOnlyVip && !MainViewBLL.IsInViplist(signIn))
                {
                    isAdd = false;
                }
                Calabash.Platform.Model.UserRole role = signIn.FromUser.Role;
                // The sign-in role filter covers only manager and audience.
                if (functSetting.SignInSetting.IsRoleFilter)
                {
                    if (functSetting.SignInSetting.IsManagerFilter && role == Calabash.Platform.Model.UserRole.MANAGER)
                    {
                        isAdd = false;
                    }
                    if (functSetting.SignInSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.AUDIENCE)
                    {
                        isAdd = false;
                    }
                }
                // Same grade threshold logic as the other filters.
                if (functSetting.SignInSetting.IsLevelLimit)
                {
                    if (signIn.FromUser.Grade != null)
                    {
                        if (signIn.FromUser.Grade.Level < GradeBLL.GetGrade(functSetting.SignInSetting.MinLevelList, _clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                    else
                    {
                        if (GradeBLL.GetGrade(functSetting.SignInSetting.MinLevelList, _clientProxy) > GradeBLL.GetMinGrade(_clientProxy))
                        {
                            isAdd = false;
                        }
                    }
                }
            }
            else
            {
                isAdd = false;
            }
            return isAdd;
        }

        /// <summary>
        /// Shallow copy used to give each overlay its own read flags and timestamps. The danmu
        /// payload object is shared, not cloned.
        /// </summary>
        private ShowItem GetNewItem(ShowItem item)
        {
            // A null item yields null. HandleDanmu never passes null, because the receive path
            // filters nulls out.
            if (item == null) { return null; }
            // The read flags are copied too. A source item that already has isOBSModeRead set is
            // queued but never rendered by DanmuCore.
            return new ShowItem()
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
                isFullScreenModeRead = item.isFullScreenModeRead,
            };
        }

        /// <summary>
        /// 启动OBS
        /// </summary>
        public void StartObsDanmuList()
        {
            // Sends a remove for every overlay in the current settings first, so overlays that
            // were already open start from empty before the init message.
            ClearOBSShowList();
            // Rebuilds the models and sends one init message with every overlay's config.
            InitDanmuShowList();
            // The worker loop is started only after the list is initialised, so its first tick
            // already sees the models.
            AppBLL.StartThread(StartDanmuCore);
        }

        /// <summary>
        /// Sends one remove message per overlay listed in settings.ini, by Guid. It does not touch
        /// danmuShowList and does not take the semaphore.
        /// </summary>
        private void ClearOBSShowList() 
        {
            // Reads the settings chain without the null checks that InitDanmuShowList performs.
            List<ItemObsListSetting.ShowItem> list = Settings.Instance("settings.ini").obsSetting.obsListSetting.list;
            for (int i = 0; i < list.Count; i++)
            {
                ItemObsListSetting.ShowItem si = list[i];
                ObsJsonRemove jsonRemove = new ObsJsonRemove(si.Guid);
                SendRemoveJson(jsonRemove);
            }
        }

        /// <summary>
        /// Replaces every model with fresh ones built from settings.ini and announces them in a
        /// single init message.
        /// </summary>
        private void InitDanmuShowList()
        {
            Settings settings = Settings.Instance("settings.ini");
            // With no OBS settings the method returns before taking the semaphore, leaving the
            // current list untouched.
            if (settings.obsSetting == null || settings.obsSetting.obsListSetting == null) { return; }
            // Held while clearing, rebuilding and sending, so the worker loop never sees an empty
            // list between Clear and the adds.
            semaphore.WaitOne();
            // Any queued, unrendered items of the old models are discarded.
            danmuShowList.Clear();
            // One init message carries every overlay's config, in the same order as the models.
            ObsJsonModel jsonModel = new ObsJsonModel(ObsJsonModel.Type.init);
            for (int i = 0; i < settings.obsSetting.obsListSetting.list.Count; i++ )
            {
                ItemObsListSetting.ShowItem si = settings.obsSetting.obsListSetting.list[i];
                // Each model wraps the setting object itself, so later changes to that object are
                // seen by the model.
                OBSDanmuShowModel model = new OBSDanmuShowModel(si);
                danmuShowList.Add(model);
                // The config sent to the overlay is converted by ObsBLL from the same setting the
                // model holds.
                jsonModel.list.Add(ObsBLL.ConvertToObsJsonConfig(si));
            }
            // The count is set from the final list size. With three overlays, count is 3, and it
            // can be 0 when the list is empty.
            jsonModel.count = jsonModel.list.Count;
            SendModelJson(jsonModel);
            semaphore.Release();
        }


        /// <summary>
        /// Worker loop: each pass holds the semaphore while DanmuCore renders all models, then
        /// sleeps 50 ms without it so the receive path and the add and remove methods can get in.
        /// </summary>
        private void StartDanmuCore()
        {
            try
            {
                // Never exits on its own. Only an exception outside the inner try reaches the
                // outer catch and ends the loop.
                while (true)
                {
                    // Blocks while a batch is being queued or an overlay is being added, removed
                    // or reset.
                    semaphore.WaitOne();
                    try
                    {
                        // A failure in one model stops the rest of that pass. The item that failed
                        // is already marked read, so it is not retried on the next pass.
                        DanmuCore();
                    }
                    catch (Exception err)
                    {
                        Log.Write(err.Message, Log.LogType.ERROR);
                    }
                    finally
                    {
                        // The finally block releases the semaphore even after an error.
                        semaphore.Release();
                    }
                    // The sleep happens outside the semaphore. The 50 ms interval caps rendering
                    // at about 20 passes a second, and new items wait at most one interval plus
                    // render time.
                    Thread.Sleep(50);
                }
            }
            catch (Exception err)
            {
                // Reached only if the loop itself breaks. After this point nothing renders until
                // the loop is started again.
                Log.Write(err.Message, Log.LogType.ERROR);
                System.Console.WriteLine("---StartOBSDanmuCore:" + err.StackTrace);
            }
        }

        /// <summary>
        /// Renders each model in turn: it collects unread items, marks them read, sends each by
        /// type, then sends the statistics panel when it is due. It must run under the semaphore
        /// because it walks danmuShowList and every queue.
        /// </summary>
        private void DanmuCore()
        {
            for (int i = 0; i < danmuShowList.Count; i++)
            {
                OBSDanmuShowModel model = danmuShowList[i];
                // A local snapshot, so the items of this pass are fixed before any rendering
                // starts.
                List<ShowItem> needShowList = new List<ShowItem>();
                //将需要展示的加入缓存
                for (int j = 0; j < model.needShowList.Count; j++)
                {
                    ShowItem showItem = model.needShowList[j];
                    // Items stay in needShowList after being read and are only removed by the
                    // trimming in HandleDanmu. This check makes sure each one is sent to this
                    // overlay at most once.
                    if (showItem != null && !showItem.isOBSModeRead)
                    {
                        needShowList.Add(showItem);
                        // Marked before rendering. An exception during rendering therefore drops
                        // the item rather than resending it on every pass.
                        showItem.isOBSModeRead = true;
                        // Stamps the read time in seconds on the item copy that belongs to this
                        // overlay.
                        showItem.showTimeStampOBSMode = DateTimeBLL.CurrentSecondStamp();
                    }
                }
                //需要展现的消息
                foreach (ShowItem si in needShowList)
                {
                    // Dispatch on type mirrors HandleDanmu's groups. An item of any other type is
                    // still marked read but nothing is sent.
                    if (si.type == ShowItem.Type.Text || si.type == ShowItem.Type.Error || si.type == ShowItem.Type.Warning || si.type == ShowItem.Type.Notice)
                    {
                        HandleNoticeMessage(si, model.obsSetting);
                    }
                    else if (si.type == ShowItem.Type.Chat)
                    {
                        HandleDanmuMessage(si, model.obsSetting);
                    }
                    else if (si.type == ShowItem.Type.Gift)
                    {
                        HandleGiftMessage(si, model.obsSetting);
                    }
                    else if (si.type == ShowItem.Type.Join)
                    {
                        HandleJoinMessage(si, model.obsSetting);
                    }
                    else if (si.type == ShowItem.Type.Follow)
                    {
                        HandleFollowMessage(si, model.obsSetting);
                    }
                    else if (si.type == ShowItem.Type.SignIn)
                    {
                        HandleSignInMessage(si, model.obsSetting);
                    }
                }
                // The millisecond stamp is used only for the one-second statistics throttle.
                long currentTime = DateTimeBLL.CurrentMillisStamp();
                // Sends the panel only when more than 1000 ms have passed for this model and its
                // info menu is on. With lastSetInfo at 10,000, a pass at 10,950 skips and one at
                // 11,050 sends.
                if (currentTime - model.lastSetInfo > 1000 && model.obsSetting.FunctSetting.InfoSetting.IsInfoMenu)
                {
                    // Platform statistics are taken as an ordered list. Their meaning is assigned
                    // by position below.
                    List<DisplayProperty> displayList = ClientProxy.Instance().PlatformPropertyList;
                    ObsInfoRoom infoRoom = new ObsInfoRoom();
                    // Every room field starts empty, so HandleInfoMerge leaves out any value the
                    // platform did not supply.
                    infoRoom.audi_num = string.Empty;
                    infoRoom.follow_num = string.Empty;
                    infoRoom.gift_score = string.Empty;
                    infoRoom.guard_num = string.Empty;
                    infoRoom.lord_num = string.Empty;
                    infoRoom.fans_num = string.Empty;
                    if (displayList != null)
                    {
                        // Positions 0 to 5 fill the six room fields in order. Extra entries are
                        // ignored, and a shorter list leaves the later fields empty.
                        for (int j = 0; j < displayList.Count; j++)
                        {
                            DisplayProperty dp = displayList[j];
                            string value = string.Empty;
                            // An empty value shows the placeholder literal alone, without the
                            // display label.
                            if (string.IsNullOrEmpty(dp.ValueUint))
                            {
                                value = Encrypt.TEXT("获取中");
                            }
                            else
                            {
                                // Decimal values go through GiftBLL's formatting; other types show
                                // the raw string. Either way the value is prefixed with the
                                // display text and a full-width colon.
                                if (dp.Type == PropertyType.Decimal)
                                {
                                    // IsNumberDetail chooses between the detailed and the smart
                                    // (compact) decimal form.
                                    if (model.obsSetting.FunctSetting.InfoSetting.IsNumberDetail)
                                    {
                                        value = string.Format("{0}：{1}", dp.DisplayText, GiftBLL.GetGiftScoreDetailValue(dp.ValueUint));
                                    }
                                    else
                                    {
                                        value = string.Format("{0}：{1}", dp.DisplayText, GiftBLL.GetGiftScoreSmartValue(dp.ValueUint));
                                    }
                                }
                                else
                                {
                                    value = string.Format("{0}：{1}", dp.DisplayText, dp.ValueUint);
                                }
                            }
                            // The if-chain maps the loop index to a field. Index 2, for example,
                            // fills gift_score.
                            if (j == 0)
                            {
                                infoRoom.audi_num = value;
                            }
                            else if (j == 1)
                            {
                                infoRoom.follow_num = value;
                            }
                            else if (j == 2)
                            {
                                infoRoom.gift_score = value;
                            }
                            else if (j == 3)
                            {
                                infoRoom.guard_num = value;
                            }
                            else if (j == 4)
                            {
                                infoRoom.lord_num = value;
                            }
                            else if (j == 5)
                            {
                                infoRoom.fans_num = value;
                            }
                        }
                    }
                    // Reads the OBS numbers from MainWindow.obsInfo. When it is absent, all four
                    // counters fall back to 0.
                    ObsInfoOBS infoOBS = new ObsInfoOBS();
                    // Negative counters are clamped to 0, so the percentage and the bitrate below
                    // never go negative.
                    int total = MainWindow.obsInfo != null ? MainWindow.obsInfo.totalFrame : 0;
                    total = total <= 0 ? 0 : total;
                    int lost = MainWindow.obsInfo != null ? MainWindow.obsInfo.lostFrame : 0;
                    lost = lost <= 0 ? 0 : lost;
                    int fps = MainWindow.obsInfo != null ? MainWindow.obsInfo.fps : 0;
                    fps = fps <= 0 ? 0 : fps;
                    int speed = MainWindow.obsInfo != null ? MainWindow.obsInfo.speed : 0;
                    speed = speed <= 0 ? 0 : speed;
                    // Frame loss as a percentage, rounded to two decimals. A zero total divides by
                    // 1 instead. With 30 lost of 1,200 total, the result is 2.5.
                    double percent = Math.Round((1.0 * lost) / (total > 0 ? total : 1.0) * 100, 2);
                    // Capped at 100, because the lost count can exceed the total count.
                    percent = percent > 100 ? 100.0 : percent;
                    // The label text comes from Encrypt.TEXT and is then filled with the lost
                    // count and the percentage.
                    string framelossRawText = string.Format(Encrypt.TEXT("丢帧：{0}({1}%)"), lost, percent);
                    string framelossColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.ObsColor);
                    // Ten percent or more switches to the warning colour. The bitrate span below
                    // reuses the same colour, so it turns to the warning colour together with
                    // frame loss.
                    if (percent >= 10.0)
                    {
                        framelossColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.ObsWarningColor);
                    }
                    string framelossMerge = "<span class='frame_loss' style='color:" + framelossColor + "'>{0}</span>";
                    infoOBS.frame_loss = string.Format(framelossMerge, framelossRawText);
                    string fpsRawText = string.Format(Encrypt.TEXT("FPS：{0}"), fps);
                    string fpsColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.ObsColor);
                    // Only an fps of 1 to 15 triggers the warning colour. Zero is treated as no
                    // data and keeps the normal colour.
                    if (fps <= 15 && fps != 0)
                    {
                        fpsColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.ObsWarningColor);
                    }
                    string fpsMerge = "<span class='fps' style='color:" + fpsColor + "'>{0}</span>";
                    infoOBS.fps = string.Format(fpsMerge, fpsRawText);
                    // Integer arithmetic: 250,000 gives 2,000, and anything under 125 gives 0. The
                    // product 8*speed is an int, so a speed above int.MaxValue/8 wraps around.
                    string bitrateText = string.Format(Encrypt.TEXT("码率：{0}kb/s"), 8 * speed / 1000);
                    // The bitrate reuses framelossColor rather than picking its own colour.
                    string bitrateMerge = "<span class='bitrate' style='color:" + framelossColor + "'>{0}</span>";
                    infoOBS.bitrate = string.Format(bitrateMerge, bitrateText);
                    // PC usage strings come from PCInfoBLL. They are coloured only when they end
                    // in a percent sign.
                    ObsInfoPC infoPC = new ObsInfoPC();
                    string cpuRate = BLL.PCInfoBLL.GetCPUData();
                    string cpuRaw = Encrypt.TEXT("CPU：") + cpuRate;
                    string cpuColor = string.Empty;
                    // A value such as "72.5%" is parsed without its last character and compared
                    // with 70. Any other form keeps the normal PC colour.
                    if (cpuRate.EndsWith("%"))
                    {
                        // double.Parse uses the current culture, and text that is not a number
                        // throws. The loop's catch then skips the rest of this pass.
                        if (double.Parse(cpuRate.Substring(0, cpuRate.Length - 1)) >= 70.0)
                        {
                            cpuColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.PCWarningColor);
                        }
                        else
                        {
                            cpuColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.PCColor);
                        }
                    }
                    else
                    {
                        // A non-percentage CPU string is shown in the normal PC colour.
                        cpuColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.PCColor);
                    }
                    string cpuMerge = "<span class='cpurate' style='color:" + cpuColor + "'>{0}</span>";
                    infoPC.cpurate = string.Format(cpuMerge, cpuRaw);
                    // Memory follows the same rule as CPU: a percent value of 70 or more gets the
                    // warning colour.
                    string memoryRate = BLL.PCInfoBLL.GetMemoryData();
                    string memoryRaw = Encrypt.TEXT("内存：") + memoryRate;
                    string memoryColor = string.Empty;
                    if (memoryRate.EndsWith("%"))
                    {
                        if (double.Parse(memoryRate.Substring(0, memoryRate.Length - 1)) >= 70.0)
                        {
                            memoryColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.PCWarningColor);
                        }
                        else
                        {
                            memoryColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.PCColor);
                        }
                    }
                    else
                    {
                        memoryColor = ObsBLL.ConvertColorStringToRGBA(model.obsSetting.FunctSetting.InfoSetting.PCColor);
                    }
                    string memoryMerge = "<span class='memoryrate' style='color:" + memoryColor + "'>{0}</span>";
                    infoPC.memoryrate = string.Format(memoryMerge, memoryRaw);
                    ObsInfoValvozo infoValvozo = new ObsInfoValvozo();
                    // The stream duration comes from TimerStorage and the clock from DateTimeBLL,
                    // each prefixed with its label literal.
                    infoValvozo.startime = Encrypt.TEXT("时长：") + TimerStorage.Instance().GetStartDuration();
                    infoValvozo.time_now = Encrypt.TEXT("时间：") + DateTimeBLL.GetTimeHHMMNow();
                    // The count fields start as placeholders and are replaced only when the client
                    // has running totals.
                    infoValvozo.dm_num = Encrypt.TEXT("弹幕：获取中");
                    infoValvozo.speaker_num = Encrypt.TEXT("发言：获取中");
                    infoValvozo.gift_num = Encrypt.TEXT("礼物：获取中");

                    // DanmuInfo holds the running chat, speaker and gift-score totals for the
                    // room.
                    DanmuTotalInfo danmuTotalInfo = _clientProxy.DanmuInfo;
                    if (danmuTotalInfo != null)
                    {
                        infoValvozo.dm_num = Encrypt.TEXT("弹幕：") + danmuTotalInfo.ChatMessageTotal.ToString();
                        infoValvozo.speaker_num = Encrypt.TEXT("发言：") + danmuTotalInfo.UserTotal.ToString();
                        string giftUnit = string.Empty;
                        // With no default currency, the gift total is shown without a unit prefix.
                        if (ClientProxy.Instance().DefaultCurrency != null)
                        {
                            giftUnit = ClientProxy.Instance().DefaultCurrency.Name + Encrypt.TEXT("：");
                        }
                        // Totals of 1,000 or more go through PlatformBLL.SmartExpression. Smaller
                        // totals are printed as they are.
                        string giftValueString = danmuTotalInfo.GiftScoreTotal >= 1000 ? PlatformBLL.SmartExpression(danmuTotalInfo.GiftScoreTotal.ToString()) : danmuTotalInfo.GiftScoreTotal.ToString();
                        infoValvozo.gift_num = giftUnit + giftValueString;
                    }

                    // new_follow and top are always empty here, and HandleInfoMerge skips empty
                    // fields, so they never appear in the panel.
                    infoValvozo.new_follow = string.Empty;
                    infoValvozo.top = string.Empty;

                    // The panel goes only to this model's overlay, addressed by its Guid.
                    HandleInfoMessage(infoRoom, infoOBS, infoPC, infoValvozo, model.obsSetting);
                    // The throttle is reset only after a successful send. A failure above means
                    // the next pass tries again.
                    model.lastSetInfo = currentTime;
                }
            }
        }

        /// <summary>
        /// Flattens the four info groups into a single ObsInfo, builds its combined HTML and sends
        /// it as an info update addressed to this one overlay.
        /// </summary>
        private void HandleInfoMessage(ObsInfoRoom infoRoom, ObsInfoOBS infoOBS, ObsInfoPC infoPC, ObsInfoValvozo infoValvozo, ItemObsListSetting.ShowItem obsSetting)
        {
            // The individual fields are sent along with the merged HTML, so the overlay can use
            // either.
            ObsInfo obsInfo = new ObsInfo();
            obsInfo.audi_num = infoRoom.audi_num;
            obsInfo.follow_num = infoRoom.follow_num;
            obsInfo.gift_score = infoRoom.gift_score;
            obsInfo.guard_num = infoRoom.guard_num;
            obsInfo.lord_num = infoRoom.lord_num;
            obsInfo.fans_num = infoRoom.fans_num;
            obsInfo.frame_loss = infoOBS.frame_loss;
            obsInfo.fps = infoOBS.fps;
            obsInfo.bitrate = infoOBS.bitrate;
            obsInfo.cpurate = infoPC.cpurate;
            obsInfo.memoryrate = infoPC.memoryrate;
            obsInfo.startime = infoValvozo.startime;
            obsInfo.time_now = infoValvozo.time_now;
            obsInfo.dm_num = infoValvozo.dm_num;
            obsInfo.gift_num = infoValvozo.gift_num;
            obsInfo.new_follow = infoValvozo.new_follow;
            obsInfo.speaker_num = infoValvozo.speaker_num;
            obsInfo.top = infoValvozo.top;
            // Built after every field is set, because HandleInfoMerge reads them from obsInfo.
            obsInfo.merge = HandleInfoMerge(obsInfo, obsSetting);
            ObsJsonList jsonList = new ObsJsonList();
            // The update list always names exactly one overlay, the one whose settings produced
            // this panel.
            jsonList.count = 1;
            jsonList.list = new List<string>() { obsSetting.Guid };
            // The message type info lets the overlay tell the panel apart from the danmu, gift and
            // other updates.
            ObsJsonUpdate jsonUpdate = new ObsJsonUpdate(ObsJsonModel.Type.info);
            jsonUpdate.data = obsInfo;
            jsonUpdate.update = jsonList;
            SendUpdateJson(jsonUpdate);
        }

        /// <summary>
        /// Concatenates the enabled info fields into one HTML string in a fixed order: room, OBS,
        /// PC, then stream. A field appears only if its group switch, its own switch and a
        /// non-empty value all hold.
        /// </summary>
        private string HandleInfoMerge(ObsInfo obsInfo, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Info functionSetting = obsSetting.FunctSetting.InfoSetting;
            string merge = string.Empty;
            // The room group covers the six platform statistics filled by position in DanmuCore.
            if (functionSetting.IsRoom)
            {
                // Values are inserted into the markup as they are, without HTML encoding.
                if (functionSetting.IsNumberAudi && !string.IsNullOrEmpty(obsInfo.audi_num))
                {
                    string content = "<span class='audi_num'>{0}</span>";
                    merge += string.Format(content, obsInfo.audi_num);
                }
                if (functionSetting.IsNumberFollow && !string.IsNullOrEmpty(obsInfo.follow_num))
                {
                    string content = "<span class='follow_num'>{0}</span>";
                    merge += string.Format(content, obsInfo.follow_num);
                }
                if (functionSetting.IsNumberGift && !string.IsNullOrEmpty(obsInfo.gift_score))
                {
                    string content = "<span class='gift_score'>{0}</span>";
                    merge += string.Format(content, obsInfo.gift_score);
                }
                if (functionSetting.IsGuard && !string.IsNullOrEmpty(obsInfo.guard_num))
                {
                    string content = "<span class='guard_num'>{0}</span>";
                    merge += string.Format(content, obsInfo.guard_num);
                }
                if (functionSetting.IsLord && !string.IsNullOrEmpty(obsInfo.lord_num))
                {
                    string content = "<span class='lord_num'>{0}</span>";
                    merge += string.Format(content, obsInfo.lord_num);
                }
                if (functionSetting.IsFans && !string.IsNullOrEmpty(obsInfo.fans_num))
                {
                    string content = "<span class='fans_num'>{0}</span>";
                    merge += string.Format(content, obsInfo.fans_num);
                }
            }
            // The OBS values already carry their own coloured spans from DanmuCore, so here they
            // end up inside a second span with the same class.
            if (functionSetting.IsObs)
            {
                // Frame loss appears only when both the OBS group and its own switch are on.
                if (functionSetting.IsFrameLoss && !string.IsNullOrEmpty(obsInfo.frame_loss))
                {
                    string content = "<span class='frame_loss'>{0}</span>";
                    merge += string.Format(content, obsInfo.frame_loss);
                }
                if (functionSetting.IsFPS && !string.IsNullOrEmpty(obsInfo.fps))
                {
                    string content = "<span class='fps'>{0}</span>";
                    merge += string.Format(content, obsInfo.fps);
                }
                if (functionSetting.IsBitrate && !string.IsNullOrEmpty(obsInfo.bitrate))
                {
                    string content = "<span class='bitrate'>{0}</span>";
                    merge += string.Format(content, obsInfo.bitrate);
                }
            }
            // The PC group wraps the CPU and memory spans the same way, nested inside a second
            // span.
            if (functionSetting.IsPC)
            {
                if (functionSetting.IsCpuRate && !string.IsNullOrEmpty(obsInfo.cpurate))
                {
                    string content = "<span class='cpurate'>{0}</span>";
                    merge += string.Format(content, obsInfo.cpurate);
                }
                if (functionSetting.IsMemoryRate && !string.IsNullOrEmpty(obsInfo.memoryrate))
                {
                    string content = "<span class='memoryrate'>{0}</span>";
                    merge += string.Format(content, obsInfo.memoryrate);
                }
            }
            // The stream group covers duration, clock and counters. new_follow and top are never
            // filled, so they never appear.
            if (functionSetting.IsValvozo)
            {
                if (functionSetting.IsValvozoStartSecond && !string.IsNullOrEmpty(obsInfo.startime))
                {
                    string content = "<span class='startime'>{0}</span>";
                    merge += string.Format(content, obsInfo.startime);
                }
                if (functionSetting.IsValvozoStampNow && !string.IsNullOrEmpty(obsInfo.time_now))
                {
                    string content = "<span class='time_now'>{0}</span>";
                    merge += string.Format(content, obsInfo.time_now);
                }
                if (functionSetting.IsValvozoNumberDanmu && !string.IsNullOrEmpty(obsInfo.dm_num))
                {
                    string content = "<span class='dm_num'>{0}</span>";
                    merge += string.Format(content, obsInfo.dm_num);
                }
                if (functionSetting.IsValvozoNumberGift && !string.IsNullOrEmpty(obsInfo.gift_num))
                {
                    string content = "<span class='gift_num'>{0}</span>";
                    merge += string.Format(content, obsInfo.gift_num);
                }
                if (functionSetting.IsValvozoNewFollow && !string.IsNullOrEmpty(obsInfo.new_follow))
                {
                    string content = "<span class='new_follow'>{0}</span>";
                    merge += string.Format(content, obsInfo.new_follow);
                }
                if (functionSetting.IsValvozoNumSpeaker && !string.IsNullOrEmpty(obsInfo.speaker_num))
                {
                    string content = "<span class='speaker_num'>{0}</span>";
                    merge += string.Format(content, obsInfo.speaker_num);
                }
                if (functionSetting.IsValvozoTop && !string.IsNullOrEmpty(obsInfo.top))
                {
                    string content = "<span class='top'>{0}</span>";
                    merge += string.Format(content, obsInfo.top);
                }
            }
            // An empty string is possible when every switch is off.
            return merge;
        }

        /// <summary>
        /// Builds one notice entry for a Text, Error, Warning or Notice item and sends it to a
        /// single overlay.
        /// </summary>
        private void HandleNoticeMessage(ShowItem showItem, ItemObsListSetting.ShowItem obsSetting)
        {
            ObsNotice obsNotice = new ObsNotice();
            obsNotice.content = showItem.message;
            obsNotice.notice_time = DateTimeBLL.GetTimeHHMMSSNow();
            // Timed disappearance takes precedence over lingering. Lingering is sent as -1, and
            // with neither switch set the field is left at its default.
            if (obsSetting.StyleSetting.IsDisapplear)
            {
                obsNotice.disappearSeconds = obsSetting.StyleSetting.DisapplearSeconds;
            }
            else if (obsSetting.StyleSetting.IsLingering)
            {
                obsNotice.disappearSeconds = -1;
            }
            // The notice type is a short tag: Error and Warning get their own, and Text and Notice
            // share the third.
            string type = string.Empty;
            // Text and Notice both fall through to the final else and share the notice tag.
            if (showItem.type == ShowItem.Type.Error)
            {
                type = Encrypt.TEXT("err");
            }
            else if (showItem.type == ShowItem.Type.Warning)
            {
                type = Encrypt.TEXT("warning");
            }
            else
            {
                type = Encrypt.TEXT("notice");
            }
            obsNotice.notice_type = type;
            // Computed after notice_type is set, because HandleNoticeMerge picks its colour from
            // that field.
            obsNotice.merge = HandleNoticeMerge(obsNotice, obsSetting);

            // The update addresses only this overlay's Guid.
            ObsJsonList jsonList = new ObsJsonList();
            jsonList.count = 1;
            jsonList.list = new List<string>() { obsSetting.Guid };
            ObsJsonUpdate jsonUpdate = new ObsJsonUpdate(ObsJsonModel.Type.notice);
            jsonUpdate.data = obsNotice;
            jsonUpdate.update = jsonList;
            SendUpdateJson(jsonUpdate);
        }

        /// <summary>
        /// Picks the text colour by notice type and wraps the content in a single coloured span.
        /// </summary>
        private string HandleNoticeMerge(ObsNotice obsNotice, ItemObsListSetting.ShowItem obsSetting)
        {
            string color = obsSetting.FunctSetting.NoticeSetting.InfoColor;
            // Compared with plain literals, while notice_type came from Encrypt.TEXT. The error
            // and warning colours apply only when the two produce equal strings; otherwise the
            // info colour stays.
            if (obsNotice.notice_type.Equals("err"))
            {
                color = obsSetting.FunctSetting.NoticeSetting.ErrColor;
            }
            else if (obsNotice.notice_type.Equals("warning"))
            {
                color = obsSetting.FunctSetting.NoticeSetting.WarningColor;
            }
            // The stored colour string is converted to an RGBA CSS value by ObsBLL before it is
            // placed in the style attribute.
            string merge = ObsBLL.ConvertColorStringToRGBA(color);
            return string.Format("<span class='content' style='color:" + merge + "'>{0}</span>", obsNotice.content);
        }

        /// <summary>
        /// Sends a generated sample chat straight to one overlay. It bypasses the filters, the
        /// queue and the semaphore, so the caller controls the timing.
        /// </summary>
        internal void SendDanmuMessageImitate(ItemObsListSetting.ShowItem si)
        {
            ShowItem showItem = new ShowItem();
            showItem.type = ShowItem.Type.Chat;
            showItem.message = Encrypt.TEXT("发送了一条测试内容3");
            // The payload comes from PlatformBLL, so HandleDanmuMessage can read its sender like a
            // real chat.
            showItem.danmu = PlatformBLL.GenerateImitateChatMessage();
            // Rendered on the caller's thread, concurrently with any pass of the worker loop.
            HandleDanmuMessage(showItem, si);
        }

        /// <summary>
        /// Turns a chat item into an ObsDanmu with the sender's attributes, builds the
        /// role-specific HTML and sends it as a danmu update to one overlay.
        /// </summary>
        private void HandleDanmuMessage(ShowItem showItem, ItemObsListSetting.ShowItem obsSetting)
        {
            // Assumes the item carries a ChatMessage; the filter stage has already relied on this.
            ChatMessage chat = showItem.danmu as ChatMessage;
            ObsDanmu obsDanmu = new ObsDanmu();
            obsDanmu.user_name = chat.FromUser.NickName;
            // Falls back to the default face when the sender has no face URL.
            obsDanmu.icon = string.IsNullOrEmpty(chat.FromUser.FaceUrl) ? chat.FromUser.FaceUrlDefault : chat.FromUser.FaceUrl;
            // Timed disappearance takes precedence over lingering, which is sent as -1.
            if (obsSetting.StyleSetting.IsDisapplear)
            {
                obsDanmu.disappearSeconds = obsSetting.StyleSetting.DisapplearSeconds;
            }
            else if (obsSetting.StyleSetting.IsLingering)
            {
                obsDanmu.disappearSeconds = -1;
            }
            UserRole role = chat.FromUser.Role;
            obsDanmu.role = new ObsIcon();
            // The four known roles take their text from UserRole.ToString.
            if (role == UserRole.AUDIENCE || role == UserRole.MANAGER || role == UserRole.ANCHOR || role == UserRole.SUPER)
            {
                obsDanmu.role.text = role.ToString();
            }
            else
            {
                // Any other role value gets the same literal that the audience merge branch below
                // looks for.
                obsDanmu.role.text = Encrypt.TEXT("观众");
            }
            // A grade text is wrapped in brackets, so "12" becomes "[12]". No grade gives an empty
            // string.
            string level = chat.FromUser.Grade == null ? string.Empty : chat.FromUser.Grade.Text;
            if (!string.IsNullOrEmpty(level))
            {
                level = string.Format("[{0}]", level);
            }
            obsDanmu.level = new ObsIcon() { text = level };
            string rankRoomStr = string.Empty;
            List<string> rankRoomList = new List<string>();
            // Image-type titles add their image URLs and skip text. Other titles add "[Title]", or
            // "[Title-Level]" when IsChatTitleWithLevel is on and the level is set, for example
            // "[A-3]".
            if (chat.FromUser.Titles != null && chat.FromUser.Titles.Count != 0)
            {
                foreach (UserTitle title in chat.FromUser.Titles)
                {
                    // Only the exact image-title literal counts. A title with no TitleType goes
                    // the text route.
                    if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                    {
                        foreach (Image image in title.Images)
                        {
                            rankRoomList.Add(image.Url);
                        }
                        continue;
                    }
                    // The text form with the level is used only when the client flag allows it and
                    // a level exists.
                    if (!_clientProxy.IsChatTitleWithLevel || string.IsNullOrEmpty(title.Level))
                    {
                        rankRoomStr += string.Format("[{0}]", title.Title);
                    }
                    else
                    {
                        rankRoomStr += string.Format("[{0}-{1}]", title.Title, title.Level);
                    }
                }
            }
            // Both forms are kept. The merge builders show the images when there are any, and the
            // text only when there are none.
            obsDanmu.rankroom = new ObsIcon() { text = rankRoomStr, icon = rankRoomList };
            // The lord rank is always an empty icon here, so the ranklord token has nothing to
            // show.
            obsDanmu.ranklord = new ObsIcon();
            string vip = string.Empty;
            // The VIP label is bracketed like the level; without VIP it stays empty.
            if (!string.IsNullOrEmpty(chat.FromUser.Vip))
            {
                vip = string.Format("[{0}]", chat.FromUser.Vip);
            }
            obsDanmu.vip = new ObsIcon() { text = vip };
            obsDanmu.time = DateTimeBLL.GetTimeHHMMSSNow();
            obsDanmu.content = chat.Text;
            // The merge builder is chosen by the role text. A role text that matches none of the
            // four literals leaves merge_rank and merge unset before sending.
            if (obsDanmu.role.text == Encrypt.TEXT("观众"))
            {
                string[] mergeRankMerge = HandleDanmuAudienceMerge(obsDanmu, obsSetting);
                obsDanmu.merge_rank = mergeRankMerge[0];
                obsDanmu.merge = mergeRankMerge[1];
            }
            else if (obsDanmu.role.text == Encrypt.TEXT("房管"))
            {
                string[] mergeRankMerge = HandleDanmuManagerMerge(obsDanmu, obsSetting);
                obsDanmu.merge_rank = mergeRankMerge[0];
                obsDanmu.merge = mergeRankMerge[1];
            }
            else if (obsDanmu.role.text == Encrypt.TEXT("主播"))
            {
                string[] mergeRankMerge = HandleDanmuAnchorMerge(obsDanmu, obsSetting);
                obsDanmu.merge_rank = mergeRankMerge[0];
                obsDanmu.merge = mergeRankMerge[1];
            }
            else if (obsDanmu.role.text == Encrypt.TEXT("超管"))
            {
                string[] mergeRankMerge = HandleDanmuSuperMerge(obsDanmu, obsSetting);
                obsDanmu.merge_rank = mergeRankMerge[0];
                obsDanmu.merge = mergeRankMerge[1];
            }

            // The update addresses only this overlay's Guid.
            ObsJsonList jsonList = new ObsJsonList();
            jsonList.count = 1;
            jsonList.list = new List<string>() { obsSetting.Guid };
            ObsJsonUpdate jsonUpdate = new ObsJsonUpdate(ObsJsonModel.Type.danmu);
            jsonUpdate.data = obsDanmu;
            jsonUpdate.update = jsonList;
            SendUpdateJson(jsonUpdate);
        }

        /// <summary>
        /// Walks the audience format tokens in their configured order, appending one fragment per
        /// enabled token. The three-layer layout sends role, level, rank and VIP to mergeRank, the
        /// other layouts send everything to merge. Tokens it does not recognise are shown as
        /// coloured literal text.
        /// </summary>
        private string[] HandleDanmuAudienceMerge(ObsDanmu obsDanmu, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Danmu functionSetting = obsSetting.FunctSetting.DanmuSetting;
            // The layout name chooses where each fragment goes and which tokens render at all.
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            // The audience font's size drives the size of icons and images. Without a font, 12 is
            // used.
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.DanmuSetting.AudiDanmuFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            // Icons are one and a half times the font size, rounded to two decimals: 12 gives 18
            // and 14 gives 21.
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            // The token list comes from the audience format string; AppBLL handles the splitting.
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.AudiFormat);//观众弹幕
            // Tokens are processed in order, so the configured format order is the visual order.
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsAudiIcon && !string.IsNullOrEmpty(obsDanmu.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        // The avatar renders only in the list layout. The other layouts drop it
                        // even when enabled.
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsDanmu.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("role")))
                {
                    if (functionSetting.IsAudiRole)
                    {
                        string content = "<span class='role'>[{0}]</span>";
                        // In the three-layer layout the role goes to the rank line; otherwise it
                        // goes inline.
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.role.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.role.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("level")))
                {
                    // The audience level also needs a non-empty text, so an ungraded user leaves
                    // no empty span behind.
                    if (functionSetting.IsAudiLevel && !string.IsNullOrEmpty(obsDanmu.level.text))
                    {
                        string content = "<span class='level'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.level.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.level.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (functionSetting.IsAudiRankRoom)
                    {
                        // Images take precedence: with any image titles present, the text titles
                        // are not shown.
                        if (obsDanmu.rankroom.icon != null && obsDanmu.rankroom.icon.Count != 0)
                        {
                            foreach (string icon in obsDanmu.rankroom.icon)
                            {
                                if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                                {
                                    string content = "<img class='rankroom' src='{0}'></img>";
                                    mergeRank += string.Format(content, icon);
                                }
                                else
                                {
                                    string content = "<img class='rankroom' style='vertical-align:middle;margin-left:2px;' src='{0}' height='{1}'></img>";
                                    merge += string.Format(content, icon, frameSize);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(obsDanmu.rankroom.text))
                        {
                            string content = "<span class='rankroom'>{0}</span>";
                            if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                            {
                                mergeRank += string.Format(content, obsDanmu.rankroom.text);
                            }
                            else
                            {
                                merge += string.Format(content, obsDanmu.rankroom.text);
                            }
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (functionSetting.IsAudiRankLord)
                    {
                        string content = "<span class='ranklord'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.ranklord.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.ranklord.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("vip")))
                {
                    if (functionSetting.IsAudiVIP)
                    {
                        string content = "<span class='vip'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.vip.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.vip.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsAudiName)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        // The sender name renders only in the list and two-layer layouts, and it
                        // is HTML-encoded.
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsDanmu.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("content")))
                {
                    if (functionSetting.IsAudiContent)
                    {
                        // The chat text goes through the emoji renderer, which also encodes the
                        // text parts.
                        merge += HandleDanmuEmoji(obsDanmu.content, Encrypt.TEXT("fans"), frameSize);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    // The time is inline in every layout.
                    if (functionSetting.IsAudiTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsDanmu.time);
                    }
                }
                else
                {
                    // A token that is not a field name is shown as literal text in the audience
                    // individual colour, and only in the list and two-layer layouts.
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.DanmuSetting.AudiIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                    {
                        merge += string.Format(content, format);
                    }
                }
            }
            // Index 0 is the rank line and index 1 the main line; the caller unpacks them in this
            // order.
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Same token walk as the audience builder, but with the manager flags, font and colour.
        /// </summary>
        private string[] HandleDanmuManagerMerge(ObsDanmu obsDanmu, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Danmu functionSetting = obsSetting.FunctSetting.DanmuSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.DanmuSetting.ManagerDanmuFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.ManagerFormat);
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsManagerIcon && !string.IsNullOrEmpty(obsDanmu.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsDanmu.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("role")))
                {
                    if (functionSetting.IsManagerRole)
                    {
                        string content = "<span class='role'>[{0}]</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.role.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.role.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("level")))
                {
                    // Unlike the audience builder, the level span is added even when the level
                    // text is empty.
                    if (functionSetting.IsManagerLevel)
                    {
                        string content = "<span class='level'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.level.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.level.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (functionSetting.IsManagerRankRoom)
                    {
                        if (obsDanmu.rankroom.icon != null && obsDanmu.rankroom.icon.Count != 0)
                        {
                            foreach (string icon in obsDanmu.rankroom.icon)
                            {
                                if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                                {
                                    string content = "<img class='rankroom' src='{0}'></img>";
                                    mergeRank += string.Format(content, icon);
                                }
                                else
                                {
                                    string content = "<img class='rankroom' style='vertical-align:middle;margin-left:2px;' src='{0}' height='{1}'></img>";
                                    merge += string.Format(content, icon, frameSize);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(obsDanmu.rankroom.text))
                        {
                            string content = "<span class='rankroom'>{0}</span>";
                            if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                            {
                                mergeRank += string.Format(content, obsDanmu.rankroom.text);
                            }
                            else
                            {
                                merge += string.Format(content, obsDanmu.rankroom.text);
                            }
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (functionSetting.IsManagerRankLord)
                    {
                        string content = "<span class='ranklord'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.ranklord.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.ranklord.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("vip")))
                {
                    if (functionSetting.IsManagerVIP)
                    {
                        string content = "<span class='vip'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.vip.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.vip.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsManagerName)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsDanmu.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("content")))
                {
                    if (functionSetting.IsManagerContent)
                    {
                        merge += HandleDanmuEmoji(obsDanmu.content, Encrypt.TEXT("rm"), frameSize);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsManagerTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsDanmu.time);
                    }
                }
                else
                {
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.DanmuSetting.ManagerIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                    {
                        merge += string.Format(content, format);
                    }
                }
            }
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Same token walk as the audience builder, but with the anchor flags, font and colour.
        /// </summary>
        private string[] HandleDanmuAnchorMerge(ObsDanmu obsDanmu, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Danmu functionSetting = obsSetting.FunctSetting.DanmuSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.DanmuSetting.AnchorDanmuFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.AnchorFormat);
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsAnchorIcon && !string.IsNullOrEmpty(obsDanmu.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsDanmu.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("role")))
                {
                    if (functionSetting.IsAnchorRole)
                    {
                        string content = "<span class='role'>[{0}]</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.role.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.role.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("level")))
                {
                    // The level span is added even for an empty level text.
                    if (functionSetting.IsAnchorLevel)
                    {
                        string content = "<span class='level'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.level.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.level.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (functionSetting.IsAnchorRankRoom)
                    {
                        if (obsDanmu.rankroom.icon != null && obsDanmu.rankroom.icon.Count != 0)
                        {
                            foreach (string icon in obsDanmu.rankroom.icon)
                            {
                                if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                                {
                                    string content = "<img class='rankroom' src='{0}'></img>";
                                    mergeRank += string.Format(content, icon);
                                }
                                else
                                {
                                    string content = "<img class='rankroom' style='vertical-align:middle;margin-left:2px;' src='{0}' height='{1}'></img>";
                                    merge += string.Format(content, icon, frameSize);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(obsDanmu.rankroom.text))
                        {
                            string content = "<span class='rankroom'>{0}</span>";
                            if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                            {
                                mergeRank += string.Format(content, obsDanmu.rankroom.text);
                            }
                            else
                            {
                                merge += string.Format(content, obsDanmu.rankroom.text);
                            }
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("ranklord")))
                {
                    if (functionSetting.IsAnchorRankLord)
                    {
                        string content = "<span class='ranklord'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.ranklord.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.ranklord.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("vip")))
                {
                    if (functionSetting.IsAnchorVIP)
                    {
                        string content = "<span class='vip'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.vip.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.vip.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsAnchorName)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsDanmu.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("content")))
                {
                    if (functionSetting.IsAnchorContent)
                    {
                        merge += HandleDanmuEmoji(obsDanmu.content, Encrypt.TEXT("anchor"), frameSize);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsAnchorTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsDanmu.time);
                    }
                }
                else
                {
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.DanmuSetting.AnchorIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                    {
                        merge += string.Format(content, format);
                    }
                }
            }
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// A shorter token set: only icon, role, sender, content and time. Any other token,
        /// including level, rankroom or vip, falls to the last branch and shows as coloured literal
        /// text in the list and two-layer layouts.
        /// </summary>
        private string[] HandleDanmuSuperMerge(ObsDanmu obsDanmu, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Danmu functionSetting = obsSetting.FunctSetting.DanmuSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.DanmuSetting.SuperDanmuFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.SuperFormat);
            foreach (string format in formatArray)
            {
                // The avatar renders only in the list layout, as in the other builders.
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsSuperIcon && !string.IsNullOrEmpty(obsDanmu.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsDanmu.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("role")))
                {
                    if (functionSetting.IsSuperRole)
                    {
                        string content = "<span class='role'>[{0}]</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsDanmu.role.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsDanmu.role.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsSuperName)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsDanmu.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("content")))
                {
                    if (functionSetting.IsSuperContent)
                    {
                        merge += HandleDanmuEmoji(obsDanmu.content, Encrypt.TEXT("super"), frameSize);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsSuperTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsDanmu.time);
                    }
                }
                else
                {
                    // The super-role individual colour applies to every token without its own
                    // branch.
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.DanmuSetting.SuperIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                    {
                        merge += string.Format(content, format);
                    }
                }
            }
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Splits a message into text and emoji pieces. Each recognised tag becomes an img and each
        /// text run an HTML-encoded span, in message order. The userType argument does not change
        /// the output.
        /// </summary>
        private string HandleDanmuEmoji(string message, string userType, double height)
        {
            string merge = string.Empty;

            // EmojiBLL returns the emoji tags found in the message. A null or empty result takes
            // the plain-text path at the end.
            List<EmojiModel> existEmojiList = EmojiBLL.GetExistEmojiList(message);
            if (existEmojiList != null && existEmojiList.Count > 0)
            {
                // The separator marks tag boundaries so the message can be split later.
                string splitChar = Encrypt.TEXT("#Emoji#");

                foreach (EmojiModel emoji in existEmojiList)
                {
                    // Each tag occurrence is wrapped in separators. With separator S, "hi[x]yo"
                    // becomes "hiS[x]Syo".
                    string replaceText = string.Format("{0}{1}{2}", splitChar, emoji.Tag, splitChar);
                    // A tag listed twice gets wrapped again. The extra separators produce empty
                    // pieces, which the split drops.
                    message = message.Replace(emoji.Tag, replaceText);
                }

                // The first URL seen for a tag and the first path flag seen for a URL win; later
                // duplicates are ignored.
                Dictionary<string, string> emojiTagToUrlDict = new Dictionary<string, string>();
                Dictionary<string, bool> emojiUrlToIsPathDict = new Dictionary<string, bool>();
                foreach (EmojiModel emojiModel in existEmojiList)
                {
                    if (!emojiTagToUrlDict.ContainsKey(emojiModel.Tag))
                    {
                        emojiTagToUrlDict.Add(emojiModel.Tag, emojiModel.Url);
                    }

                    if (!emojiUrlToIsPathDict.ContainsKey(emojiModel.Url))
                    {
                        emojiUrlToIsPathDict.Add(emojiModel.Url, emojiModel.IsAbsolutePath);
                    }
                }

                // Relative emoji URLs resolve under Resource/Emoji in the current directory.
                string emojiDirectory = Path.Combine(DirectoryBLL.CurrentDirectory, Encrypt.TEXT("Resource"), Encrypt.TEXT("Emoji"));

                // RemoveEmptyEntries drops the empty pieces left by adjacent or leading
                // separators. "hiS[x]Syo" splits into "hi", "[x]" and "yo".
                string[] splitMessageArray = message.Split(new string[] { splitChar }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string splitStr in splitMessageArray)
                {
                    string url = string.Empty;
                    //说明是表情标签
                    if (emojiTagToUrlDict.TryGetValue(splitStr, out url))
                    {
                        // An absolute path is used as it is; a relative one is joined to the emoji
                        // directory. The path is HTML-encoded before insertion.
                        string emojiFullPath = emojiUrlToIsPathDict[url] ? url : Path.Combine(emojiDirectory, url);
                        // Emoji width follows the icon size the caller computed from the font.
                        string merge1 = "<img class='content' style='vertical-align:middle;' src='{0}' width='{1}'></img>";
                        merge += string.Format(merge1, System.Net.WebUtility.HtmlEncode(emojiFullPath), height);
                    }
                    else
                    {
                        // A piece that is not exactly a known tag is encoded text.
                        string merge1 = "<span class='content'>{0}</span>";
                        merge += string.Format(merge1, System.Net.WebUtility.HtmlEncode(splitStr));
                    }

                }
            }
            else
            {
                // Without any emoji, the whole message becomes one encoded span.
                merge = string.Format("<span class='content'>{0}</span>", System.Net.WebUtility.HtmlEncode(message));
            }

            return merge;
        }

        /// <summary>
        /// Turns a gift item into an ObsGift with sender, gift name, count and combo, builds the
        /// free or paid HTML and sends it as a gift update to one overlay.
        /// </summary>
        private void HandleGiftMessage(ShowItem showItem, ItemObsListSetting.ShowItem obsSetting)
        {
            SendGiftMessage gift = showItem.danmu as SendGiftMessage;
            ObsGift obsGift = new ObsGift();
            obsGift.user_name = gift.FromUser.NickName;
            // Falls back to the default face when the sender has no face URL.
            obsGift.icon = string.IsNullOrEmpty(gift.FromUser.FaceUrl) ? gift.FromUser.FaceUrlDefault : gift.FromUser.FaceUrl;
            if (obsSetting.StyleSetting.IsDisapplear)
            {
                obsGift.disappearSeconds = obsSetting.StyleSetting.DisapplearSeconds;
            }
            else if (obsSetting.StyleSetting.IsLingering)
            {
                obsGift.disappearSeconds = -1;
            }
            // Role text follows the same rule as chat: the four known roles use ToString and
            // anything else gets the fallback literal.
            UserRole role = gift.FromUser.Role;
            obsGift.role = new ObsIcon();
            if (role == UserRole.AUDIENCE || role == UserRole.MANAGER || role == UserRole.ANCHOR || role == UserRole.SUPER)
            {
                obsGift.role.text = role.ToString();
            }
            else
            {
                obsGift.role.text = Encrypt.TEXT("观众");
            }
            string level = gift.FromUser.Grade == null ? string.Empty : gift.FromUser.Grade.Text;
            if (!string.IsNullOrEmpty(level))
            {
                level = string.Format("[{0}]", level);
            }
            obsGift.level = new ObsIcon() { text = level };
            string rankRoomStr = string.Empty;
            List<string> rankRoomList = new List<string>();
            if (gift.FromUser.Titles != null && gift.FromUser.Titles.Count != 0)
            {
                foreach (UserTitle title in gift.FromUser.Titles)
                {
                    if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                    {
                        foreach (Image image in title.Images)
                        {
                            rankRoomList.Add(image.Url);
                        }
                        continue;
                    }
                    // The gift-specific client flag decides whether title levels are appended.
                    if (!_clientProxy.IsGiftTitleWithLevel || string.IsNullOrEmpty(title.Level))
                    {
                        rankRoomStr += string.Format("[{0}]", title.Title);
                    }
                    else
                    {
                        rankRoomStr += string.Format("[{0}-{1}]", title.Title, title.Level);
                    }
                }
            }
            obsGift.rankroom = new ObsIcon() { text = rankRoomStr, icon = rankRoomList };
            obsGift.ranklord = new ObsIcon();
            string vip = string.Empty;
            if (!string.IsNullOrEmpty(gift.FromUser.Vip))
            {
                vip = string.Format("[{0}]", gift.FromUser.Vip);
            }
            obsGift.vip = new ObsIcon() { text = vip };
            obsGift.time = DateTimeBLL.GetTimeHHMMSSNow();
            obsGift.gift_id = gift.GiftId;
            // The gift catalogue is looked up again here, separately from the filter's lookup.
            Gift g = GiftBLL.GetGiftById(gift.GiftId);
            // The name falls back from nickname to name, and to the raw gift id when the gift is
            // unknown.
            obsGift.gift_name = g == null ? gift.GiftId : (string.IsNullOrEmpty(g.Nickname) ? g.Name : g.Nickname);
            // Count and combo are copied as they are; the combo token below shows only when combo
            // is above 1.
            obsGift.gift_number = gift.Count;
            obsGift.gift_combo = gift.Combo;
            obsGift.price = string.Empty;
            obsGift.is_free = gift.IsFree;
            // Free and paid gifts each use their own format, flags, font and colour.
            if (obsGift.is_free)
            {
                string[] mergeRankMerge = HandleGiftFreeMerge(obsGift, obsSetting);
                obsGift.merge_rank = mergeRankMerge[0];
                obsGift.merge = mergeRankMerge[1];
            }
            else
            {
                string[] mergeRankMerge = HandleGiftPayMerge(obsGift, obsSetting);
                obsGift.merge_rank = mergeRankMerge[0];
                obsGift.merge = mergeRankMerge[1];
            }
            // The update addresses only this overlay's Guid.
            ObsJsonList jsonList = new ObsJsonList();
            jsonList.count = 1;
            jsonList.list = new List<string>() { obsSetting.Guid };
            ObsJsonUpdate jsonUpdate = new ObsJsonUpdate(ObsJsonModel.Type.gift);
            jsonUpdate.data = obsGift;
            jsonUpdate.update = jsonList;
            SendUpdateJson(jsonUpdate);
        }

        /// <summary>
        /// Free-gift token walk with its own tokens num, gift and combo. The title and ranklord
        /// tokens are swallowed silently, and any other unknown token becomes coloured literal text
        /// in every layout.
        /// </summary>
        private string[] HandleGiftFreeMerge(ObsGift obsGift, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Gift functionSetting = obsSetting.FunctSetting.GiftSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            // The free-gift font size drives the size of icons and images. Without a font, 12 is
            // used.
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.GiftSetting.FreeFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.FreeFormat);
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsFreeUserIcon && !string.IsNullOrEmpty(obsGift.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsGift.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("level")))
                {
                    // The level span is added even when the level text is empty.
                    if (functionSetting.IsFreeUserLevel)
                    {
                        string content = "<span class='level'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsGift.level.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsGift.level.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (functionSetting.IsFreeRoomRank)
                    {
                        if (obsGift.rankroom.icon != null && obsGift.rankroom.icon.Count != 0)
                        {
                            foreach (string icon in obsGift.rankroom.icon)
                            {
                                if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                                {
                                    string content = "<img class='rankroom' src='{0}'></img>";
                                    mergeRank += string.Format(content, icon);
                                }
                                else
                                {
                                    string content = "<img class='rankroom' style='vertical-align:middle;margin-left:2px;' src='{0}' height='{1}'></img>";
                                    merge += string.Format(content, icon, frameSize);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(obsGift.rankroom.text))
                        {
                            string content = "<span class='rankroom'>{0}</span>";
                            if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                            {
                                mergeRank += string.Format(content, obsGift.rankroom.text);
                            }
                            else
                            {
                                merge += string.Format(content, obsGift.rankroom.text);
                            }
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("vip")))
                {
                    if (functionSetting.IsFreeVip)
                    {
                        string content = "<span class='vip'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsGift.vip.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsGift.vip.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsFreeUserName)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsGift.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("num")))
                {
                    if (functionSetting.IsFreeNumber)
                    {
                        string content = "<span class='gift_number'>{0}</span>";
                        merge += string.Format(content, obsGift.gift_number);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("gift")))
                {
                    if (functionSetting.IsFreeName)
                    {
                        string content = "<span class='gift_name'>{0}</span>";
                        merge += string.Format(content, obsGift.gift_name);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("combo")))
                {
                    // A combo of 1 is hidden; 3 renders as "×3".
                    if (functionSetting.IsFreeCombo && obsGift.gift_combo > 1)
                    {
                        string content = "<span class='gift_combo'>×{0}</span>";
                        merge += string.Format(content, obsGift.gift_combo);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsFreeTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsGift.time);
                    }
                }
                else
                {
                    // Unlike the danmu builders, literal tokens here are added in every layout.
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.GiftSetting.FreeIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    merge += string.Format(content, format);
                }
            }
            // Index 0 is the rank line and index 1 the main line.
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Paid-gift counterpart of HandleGiftFreeMerge, using the Pay flags, font, format and
        /// colour.
        /// </summary>
        private string[] HandleGiftPayMerge(ObsGift obsGift, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Gift functionSetting = obsSetting.FunctSetting.GiftSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.GiftSetting.PayFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.PayFormat);
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsPayUserIcon && !string.IsNullOrEmpty(obsGift.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsGift.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("level")))
                {
                    if (functionSetting.IsPayUserLevel)
                    {
                        string content = "<span class='level'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsGift.level.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsGift.level.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (functionSetting.IsPayRoomRank)
                    {
                        if (obsGift.rankroom.icon != null && obsGift.rankroom.icon.Count != 0)
                        {
                            foreach (string icon in obsGift.rankroom.icon)
                            {
                                if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                                {
                                    string content = "<img class='rankroom' src='{0}'></img>";
                                    mergeRank += string.Format(content, icon);
                                }
                                else
                                {
                                    string content = "<img class='rankroom' style='vertical-align:middle;margin-left:2px;' src='{0}' height='{1}'></img>";
                                    merge += string.Format(content, icon, frameSize);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(obsGift.rankroom.text))
                        {
                            string content = "<span class='rankroom'>{0}</span>";
                            if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                            {
                                mergeRank += string.Format(content, obsGift.rankroom.text);
                            }
                            else
                            {
                                merge += string.Format(content, obsGift.rankroom.text);
                            }
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("vip")))
                {
                    if (functionSetting.IsPayVip)
                    {
                        string content = "<span class='vip'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsGift.vip.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsGift.vip.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsPayUserName)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsGift.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("num")))
                {
                    if (functionSetting.IsPayNumber)
                    {
                        string content = "<span class='gift_number'>{0}</span>";
                        merge += string.Format(content, obsGift.gift_number);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("gift")))
                {
                    if (functionSetting.IsPayName)
                    {
                        string content = "<span class='gift_name'>{0}</span>";
                        merge += string.Format(content, obsGift.gift_name);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("combo")))
                {
                    if (functionSetting.IsPayCombo && obsGift.gift_combo > 1)
                    {
                        string content = "<span class='gift_combo'>×{0}</span>";
                        merge += string.Format(content, obsGift.gift_combo);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsPayTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsGift.time);
                    }
                }
                else
                {
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.GiftSetting.PayIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    // Literal text is added regardless of layout.
                    merge += string.Format(content, format);
                }
            }
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Turns a join item into an ObsJoin, including the vehicle and action names resolved from
        /// their ids, then renders it with the super or normal builder.
        /// </summary>
        private void HandleJoinMessage(ShowItem showItem, ItemObsListSetting.ShowItem obsSetting)
        {
            JoinRoomMessage join = showItem.danmu as JoinRoomMessage;
            ObsJoin obsJoin = new ObsJoin();
            obsJoin.user_name = join.FromUser.NickName;
            obsJoin.icon = string.IsNullOrEmpty(join.FromUser.FaceUrl) ? join.FromUser.FaceUrlDefault : join.FromUser.FaceUrl;
            if (obsSetting.StyleSetting.IsDisapplear)
            {
                obsJoin.disappearSeconds = obsSetting.StyleSetting.DisapplearSeconds;
            }
            else if (obsSetting.StyleSetting.IsLingering)
            {
                obsJoin.disappearSeconds = -1;
            }
            UserRole role = join.FromUser.Role;
            obsJoin.role = new ObsIcon();
            if (role == UserRole.AUDIENCE || role == UserRole.MANAGER || role == UserRole.ANCHOR || role == UserRole.SUPER)
            {
                obsJoin.role.text = role.ToString();
            }
            else
            {
                obsJoin.role.text = Encrypt.TEXT("观众");
            }
            // Vehicle and action names come from GiftBLL by id and are shown only if their tokens
            // are enabled.
            obsJoin.vehicle = GiftBLL.GetJoinTransportName(join.TransportId);
            obsJoin.action = GiftBLL.GetJoinActionName(join.ActionId);
            string level = join.FromUser.Grade == null ? string.Empty : join.FromUser.Grade.Text;
            if (!string.IsNullOrEmpty(level))
            {
                level = string.Format("[{0}]", level);
            }
            obsJoin.level = new ObsIcon() { text = level };
            string rankRoomStr = string.Empty;
            List<string> rankRoomList = new List<string>();
            if (join.FromUser.Titles != null && join.FromUser.Titles.Count != 0)
            {
                foreach (UserTitle title in join.FromUser.Titles)
                {
                    if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                    {
                        foreach (Image image in title.Images)
                        {
                            rankRoomList.Add(image.Url);
                        }
                        continue;
                    }
                    // The join-specific client flag decides whether title levels are appended.
                    if (!_clientProxy.IsJoinTitleWithLevel || string.IsNullOrEmpty(title.Level))
                    {
                        rankRoomStr += string.Format("[{0}]", title.Title);
                    }
                    else
                    {
                        rankRoomStr += string.Format("[{0}-{1}]", title.Title, title.Level);
                    }
                }
            }
            obsJoin.rankroom = new ObsIcon() { text = rankRoomStr, icon = rankRoomList };
            obsJoin.ranklord = new ObsIcon();
            string vip = string.Empty;
            if (!string.IsNullOrEmpty(join.FromUser.Vip))
            {
                vip = string.Format("[{0}]", join.FromUser.Vip);
            }
            obsJoin.vip = new ObsIcon() { text = vip };
            obsJoin.time = DateTimeBLL.GetTimeHHMMSSNow();
            // Only the super-role literal gets the separate super format; every other role uses
            // the normal one.
            if (obsJoin.role.text == Encrypt.TEXT("超管"))//超管
            {
                string[] mergeRankMerge = HandleJoinSuperMerge(obsJoin, obsSetting);
                obsJoin.merge_rank = mergeRankMerge[0];
                obsJoin.merge = mergeRankMerge[1];
            }
            else
            {
                string[] mergeRankMerge = HandleJoinNormalMerge(obsJoin, obsSetting);
                obsJoin.merge_rank = mergeRankMerge[0];
                obsJoin.merge = mergeRankMerge[1];
            }

            ObsJsonList jsonList = new ObsJsonList();
            jsonList.count = 1;
            jsonList.list = new List<string>() { obsSetting.Guid };
            ObsJsonUpdate jsonUpdate = new ObsJsonUpdate(ObsJsonModel.Type.join);
            jsonUpdate.data = obsJoin;
            jsonUpdate.update = jsonList;
            SendUpdateJson(jsonUpdate);
        }

        /// <summary>
        /// Normal join token walk, which adds the vehicle and action tokens. The title and ranklord
        /// tokens are swallowed, and other literals are coloured in every layout.
        /// </summary>
        private string[] HandleJoinNormalMerge(ObsJoin obsJoin, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Join functionSetting = obsSetting.FunctSetting.JoinSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.JoinSetting.JoinFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            // The token list comes from the join format string.
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.JoinFormat);
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsUserIcon && !string.IsNullOrEmpty(obsJoin.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsJoin.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("role")))
                {
                    if (functionSetting.IsRole)
                    {
                        string content = "<span class='role'>[{0}]</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsJoin.role.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsJoin.role.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("level")))
                {
                    if (functionSetting.IsLevel)
                    {
                        string content = "<span class='level'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {

                            mergeRank += string.Format(content, obsJoin.level.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsJoin.level.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (functionSetting.IsRoomRank)
                    {
                        if (obsJoin.rankroom.icon != null && obsJoin.rankroom.icon.Count != 0)
                        {
                            foreach (string icon in obsJoin.rankroom.icon)
                            {
                                if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                                {
                                    string content = "<img class='rankroom' src='{0}'></img>";
                                    mergeRank += string.Format(content, icon);
                                }
                                else
                                {
                                    string content = "<img class='rankroom' style='vertical-align:middle;margin-left:2px;' src='{0}' height='{1}'></img>";
                                    merge += string.Format(content, icon, frameSize);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(obsJoin.rankroom.text))
                        {
                            string content = "<span class='rankroom'>{0}</span>";
                            if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                            {
                                mergeRank += string.Format(content, obsJoin.rankroom.text);
                            }
                            else
                            {
                                merge += string.Format(content, obsJoin.rankroom.text);
                            }
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("vip")))
                {
                    if (functionSetting.IsVip)
                    {
                        string content = "<span class='vip'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsJoin.vip.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsJoin.vip.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsUser)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsJoin.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("vehicle")))
                {
                    // The vehicle name is inserted inline in every layout, without encoding.
                    if (functionSetting.IsVehicle)
                    {
                        string content = "<span class='vehicle'>{0}</span>";
                        merge += string.Format(content, obsJoin.vehicle);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("action")))
                {
                    // The join action text is inline in every layout.
                    if (functionSetting.IsJoinAct)
                    {
                        string content = "<span class='action'>{0}</span>";
                        merge += string.Format(content, obsJoin.action);
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsJoinTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsJoin.time);
                    }
                }
                else
                {
                    // The join individual colour applies to the connecting literal text.
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.JoinSetting.JoinIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    merge += string.Format(content, format);
                }
            }
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Super join token walk: only icon, role, sender and time have branches. Any other token
        /// becomes literal text coloured with the super-join colour.
        /// </summary>
        private string[] HandleJoinSuperMerge(ObsJoin obsJoin, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Join functionSetting = obsSetting.FunctSetting.JoinSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.JoinSetting.SuperFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            // The token list comes from the super join format string.
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.SuperFormat);
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsSuperUserIcon && !string.IsNullOrEmpty(obsJoin.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsJoin.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("role")))
                {
                    if (functionSetting.IsSuperRole)
                    {
                        string content = "<span class='role'>[{0}]</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsJoin.role.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsJoin.role.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsSuperUser)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsJoin.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsSuperJoinTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsJoin.time);
                    }
                }
                else
                {
                    // Unlike the super danmu builder, literals here render in every layout.
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    merge += string.Format(content, format);
                }
            }
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Turns a follow item into an ObsFollow with the same sender attributes as the other types
        /// and sends it as a follow update.
        /// </summary>
        private void HandleFollowMessage(ShowItem showItem, ItemObsListSetting.ShowItem obsSetting)
        {
            FollowMessage follow = showItem.danmu as FollowMessage;
            ObsFollow obsFollow = new ObsFollow();
            obsFollow.user_name = follow.FromUser.NickName;
            obsFollow.icon = string.IsNullOrEmpty(follow.FromUser.FaceUrl) ? follow.FromUser.FaceUrlDefault : follow.FromUser.FaceUrl;
            if (obsSetting.StyleSetting.IsDisapplear)
            {
                obsFollow.disappearSeconds = obsSetting.StyleSetting.DisapplearSeconds;
            }
            else if (obsSetting.StyleSetting.IsLingering)
            {
                obsFollow.disappearSeconds = -1;
            }
            UserRole role = follow.FromUser.Role;
            obsFollow.role = new ObsIcon();
            if (role == UserRole.AUDIENCE || role == UserRole.MANAGER || role == UserRole.ANCHOR || role == UserRole.SUPER)
            {
                obsFollow.role.text = role.ToString();
            }
            else
            {
                obsFollow.role.text = Encrypt.TEXT("观众");
            }
            string level = follow.FromUser.Grade == null ? string.Empty : follow.FromUser.Grade.Text;
            if (!string.IsNullOrEmpty(level))
            {
                level = string.Format("[{0}]", level);
            }
            obsFollow.level = new ObsIcon() { text = level };
            string rankRoomStr = string.Empty;
            List<string> rankRoomList = new List<string>();
            if (follow.FromUser.Titles != null && follow.FromUser.Titles.Count != 0)
            {
                foreach (UserTitle title in follow.FromUser.Titles)
                {
                    if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                    {
                        foreach (Image image in title.Images)
                        {
                            rankRoomList.Add(image.Url);
                        }
                        continue;
                    }
                    // The follow-specific client flag decides whether title levels are appended.
                    if (!_clientProxy.IsFollowTitleWithLevel || string.IsNullOrEmpty(title.Level))
                    {
                        rankRoomStr += string.Format("[{0}]", title.Title);
                    }
                    else
                    {
                        rankRoomStr += string.Format("[{0}-{1}]", title.Title, title.Level);
                    }
                }
            }
            obsFollow.rankroom = new ObsIcon() { text = rankRoomStr, icon = rankRoomList };
            obsFollow.ranklord = new ObsIcon();
            string vip = string.Empty;
            if (!string.IsNullOrEmpty(follow.FromUser.Vip))
            {
                vip = string.Format("[{0}]", follow.FromUser.Vip);
            }
            obsFollow.vip = new ObsIcon() { text = vip };
            obsFollow.time = DateTimeBLL.GetTimeHHMMSSNow();
            // Follow has a single format, with no split by role.
            string[] mergeRankMerge = HandleFollowMerge(obsFollow, obsSetting);
            obsFollow.merge_rank = mergeRankMerge[0];
            obsFollow.merge = mergeRankMerge[1];

            ObsJsonList jsonList = new ObsJsonList();
            jsonList.count = 1;
            jsonList.list = new List<string>() { obsSetting.Guid };
            ObsJsonUpdate jsonUpdate = new ObsJsonUpdate(ObsJsonModel.Type.follow);
            jsonUpdate.data = obsFollow;
            jsonUpdate.update = jsonList;
            SendUpdateJson(jsonUpdate);
        }

        /// <summary>
        /// Follow token walk. The title and ranklord tokens are swallowed, and unknown tokens
        /// become literals in the follow colour in every layout.
        /// </summary>
        private string[] HandleFollowMerge(ObsFollow obsFollow, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.Follow functionSetting = obsSetting.FunctSetting.FollowSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            //获取字体信息
            double size = 12;
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.FollowSetting.ContentFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.FollowFormat);
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsUserIcon && !string.IsNullOrEmpty(obsFollow.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsFollow.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("role")))
                {
                    if (functionSetting.IsRole)
                    {
                        string content = "<span class='role'>[{0}]</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsFollow.role.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsFollow.role.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("level")))
                {
                    if (functionSetting.IsLevel)
                    {
                        string content = "<span class='level'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {

                            mergeRank += string.Format(content, obsFollow.level.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsFollow.level.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (functionSetting.IsRoomRank)
                    {
                        if (obsFollow.rankroom.icon != null && obsFollow.rankroom.icon.Count != 0)
                        {
                            foreach (string icon in obsFollow.rankroom.icon)
                            {
                                if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                                {
                                    string content = "<img class='rankroom' src='{0}'></img>";
                                    mergeRank += string.Format(content, icon);
                                }
                                else
                                {
                                    string content = "<img class='rankroom' style='vertical-align:middle;margin-left:2px;' src='{0}' height='{1}'></img>";
                                    merge += string.Format(content, icon, frameSize);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(obsFollow.rankroom.text))
                        {
                            string content = "<span class='rankroom'>{0}</span>";
                            if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                            {
                                mergeRank += string.Format(content, obsFollow.rankroom.text);
                            }
                            else
                            {
                                merge += string.Format(content, obsFollow.rankroom.text);
                            }
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("vip")))
                {
                    if (functionSetting.IsVip)
                    {
                        string content = "<span class='vip'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsFollow.vip.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsFollow.vip.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsUser)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsFollow.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsFollowTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsFollow.time);
                    }
                }
                else
                {
                    // The follow individual colour applies to the connecting literal text.
                    string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.FollowSetting.FollowIndividualColor);
                    string content = "<span style='color:" + color + "'>{0}</span>";
                    merge += string.Format(content, format);
                }
            }
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Turns a sign-in item into an ObsSignIn and sends it as a signin update. It carries
        /// either the sign-in text or, when that is absent, the general message flagged as a query.
        /// </summary>
        private void HandleSignInMessage(ShowItem showItem, ItemObsListSetting.ShowItem obsSetting)
        {
            UserDanmu signIn = showItem.danmu;
            ObsSignIn obsSignIn = new ObsSignIn();
            obsSignIn.user_name = signIn.FromUser.NickName;
            // An empty signInMessage marks the item as a query reply. Its content comes from
            // message and isQuery is set.
            if (string.IsNullOrEmpty(showItem.signInMessage))
            {
                obsSignIn.content = showItem.message;
                obsSignIn.isQuery = true;
            }
            else
            {
                // Otherwise the sign-in text itself is shown and isQuery is cleared.
                obsSignIn.content = showItem.signInMessage;
                obsSignIn.isQuery = false;
            }
            obsSignIn.icon = string.IsNullOrEmpty(signIn.FromUser.FaceUrl) ? signIn.FromUser.FaceUrlDefault : signIn.FromUser.FaceUrl;
            if (obsSetting.StyleSetting.IsDisapplear)
            {
                obsSignIn.disappearSeconds = obsSetting.StyleSetting.DisapplearSeconds;
            }
            else if (obsSetting.StyleSetting.IsLingering)
            {
                obsSignIn.disappearSeconds = -1;
            }
            UserRole role = signIn.FromUser.Role;
            obsSignIn.role = new ObsIcon();
            if (role == UserRole.AUDIENCE || role == UserRole.MANAGER || role == UserRole.ANCHOR || role == UserRole.SUPER)
            {
                obsSignIn.role.text = role.ToString();
            }
            else
            {
                obsSignIn.role.text = Encrypt.TEXT("观众");
            }
            string level = signIn.FromUser.Grade == null ? string.Empty : signIn.FromUser.Grade.Text;
            if (!string.IsNullOrEmpty(level))
            {
                level = string.Format("[{0}]", level);
            }
            obsSignIn.level = new ObsIcon() { text = level };
            string rankRoomStr = string.Empty;
            List<string> rankRoomList = new List<string>();
            if (signIn.FromUser.Titles != null && signIn.FromUser.Titles.Count != 0)
            {
                foreach (UserTitle title in signIn.FromUser.Titles)
                {
                    if (!string.IsNullOrEmpty(title.TitleType) && title.TitleType.Equals(Encrypt.TEXT("图片头衔")))
                    {
                        foreach (Image image in title.Images)
                        {
                            rankRoomList.Add(image.Url);
                        }
                        continue;
                    }
                    // Sign-in titles use the chat title-level flag.
                    if (!_clientProxy.IsChatTitleWithLevel || string.IsNullOrEmpty(title.Level))
                    {
                        rankRoomStr += string.Format("[{0}]", title.Title);
                    }
                    else
                    {
                        rankRoomStr += string.Format("[{0}-{1}]", title.Title, title.Level);
                    }
                }
            }
            obsSignIn.rankroom = new ObsIcon() { text = rankRoomStr, icon = rankRoomList };
            obsSignIn.ranklord = new ObsIcon();
            string vip = string.Empty;
            if (!string.IsNullOrEmpty(signIn.FromUser.Vip))
            {
                vip = string.Format("[{0}]", signIn.FromUser.Vip);
            }
            obsSignIn.vip = new ObsIcon() { text = vip };
            obsSignIn.time = DateTimeBLL.GetTimeHHMMSSNow();
            string[] mergeRankMerge = HandleSignInMerge(obsSignIn, obsSetting);
            obsSignIn.merge_rank = mergeRankMerge[0];
            obsSignIn.merge = mergeRankMerge[1];

            ObsJsonList jsonList = new ObsJsonList();
            jsonList.count = 1;
            jsonList.list = new List<string>() { obsSetting.Guid };
            ObsJsonUpdate jsonUpdate = new ObsJsonUpdate(ObsJsonModel.Type.signin);
            jsonUpdate.data = obsSignIn;
            jsonUpdate.update = jsonList;
            SendUpdateJson(jsonUpdate);
        }

        /// <summary>
        /// Sign-in token walk. For query replies the literal connecting text is left out, so only
        /// the field values render.
        /// </summary>
        private string[] HandleSignInMerge(ObsSignIn obsSignIn, ItemObsListSetting.ShowItem obsSetting)
        {
            ItemObsListSetting.ShowItem.Function.SignIn functionSetting = obsSetting.FunctSetting.SignInSetting;
            string structMode = obsSetting.StyleSetting.Framework;
            string mergeRank = string.Empty;
            string merge = string.Empty;
            double size = 12;
            CalabashFont.WpfFont.WpfFontStyle font = FontBLL.GetWpfFont(obsSetting.FunctSetting.SignInSetting.ContentFont);
            if (font != null)
            {
                size = font.fontSize;
            }
            double frameSize = Math.Round(size * 4.5 / 3.0, 2);
            // The token list comes from the sign-in format string.
            string[] formatArray = AppBLL.GetFormatArray(functionSetting.SignInFormat);
            foreach (string format in formatArray)
            {
                if (format.Equals(Encrypt.TEXT("icon")))
                {
                    if (functionSetting.IsUserIcon && !string.IsNullOrEmpty(obsSignIn.icon))
                    {
                        string content = "<img class='icon' src='{0}' width ='{1}' height='{2}' ></img>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT))//列表式
                        {
                            merge += string.Format(content, obsSignIn.icon, frameSize, frameSize);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("role")))
                {
                    if (functionSetting.IsRole)
                    {
                        string content = "<span class='role'>[{0}]</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsSignIn.role.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsSignIn.role.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("level")))
                {
                    if (functionSetting.IsLevel)
                    {
                        string content = "<span class='level'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {

                            mergeRank += string.Format(content, obsSignIn.level.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsSignIn.level.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("title")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("rankroom")))
                {
                    if (functionSetting.IsRoomRank)
                    {
                        if (obsSignIn.rankroom.icon != null && obsSignIn.rankroom.icon.Count != 0)
                        {
                            foreach (string icon in obsSignIn.rankroom.icon)
                            {
                                if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                                {
                                    string content = "<img class='rankroom' src='{0}'></img>";
                                    mergeRank += string.Format(content, icon);
                                }
                                else
                                {
                                    string content = "<img class='rankroom' style='vertical-align:middle;margin-left:2px;' src='{0}' height='{1}'></img>";
                                    merge += string.Format(content, icon, frameSize);
                                }
                            }
                        }
                        else if (!string.IsNullOrEmpty(obsSignIn.rankroom.text))
                        {
                            string content = "<span class='rankroom'>{0}</span>";
                            if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                            {
                                mergeRank += string.Format(content, obsSignIn.rankroom.text);
                            }
                            else
                            {
                                merge += string.Format(content, obsSignIn.rankroom.text);
                            }
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("ranklord")))
                {
                }
                else if (format.Equals(Encrypt.TEXT("vip")))
                {
                    if (functionSetting.IsVip)
                    {
                        string content = "<span class='vip'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.THREE_LAYER_STRUCT))
                        {
                            mergeRank += string.Format(content, obsSignIn.vip.text);
                        }
                        else
                        {
                            merge += string.Format(content, obsSignIn.vip.text);
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("sender")))
                {
                    if (functionSetting.IsUser)
                    {
                        string content = "<span class='user_name'>{0}</span>";
                        if (structMode.Equals(DanmuConfig.LIST_STRUCT) || structMode.Equals(DanmuConfig.TWO_LAYER_STRUCT))
                        {
                            merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsSignIn.user_name));
                        }
                    }
                }
                else if (format.Equals(Encrypt.TEXT("content")))
                {
                    // The content is HTML-encoded, and this token is gated by IsUser.
                    if (functionSetting.IsUser)
                    {
                        string content = "<span class='content'>{0}</span>";
                        merge += string.Format(content, System.Net.WebUtility.HtmlEncode(obsSignIn.content));
                    }
                }
                else if (format.Equals(Encrypt.TEXT("time")))
                {
                    if (functionSetting.IsSignInTime)
                    {
                        string content = "<span class='time'>{0}</span>";
                        merge += string.Format(content, obsSignIn.time);
                    }
                }
                else
                {
                    // Literal tokens appear only for real sign-ins, not for query replies.
                    if (!obsSignIn.isQuery)
                    {
                        string color = ObsBLL.ConvertColorStringToRGBA(obsSetting.FunctSetting.SignInSetting.SignInIndividualColor);
                        string content = "<span style='color:" + color + "'>{0}</span>";
                        merge += string.Format(content, format);
                    }
                }
            }
            return new string[2] { mergeRank, merge };
        }

        /// <summary>
        /// Serialises a model message through ObsBLL and broadcasts it. A null or empty result is
        /// dropped silently.
        /// </summary>
        public void SendModelJson(ObsJsonModel jsonModel)
        {
            string jsonStr = ObsBLL.ConvertToJson(jsonModel);
            // An empty string means nothing is sent.
            if (string.IsNullOrEmpty(jsonStr)) { return; }
            SendWebSocket(jsonStr);
        }

        /// <summary>
        /// Used for every per-item update and for the info panel.
        /// </summary>
        public void SendUpdateJson(ObsJsonUpdate jsonUpdate)
        {
            string jsonStr = ObsBLL.ConvertToJson(jsonUpdate);
            if (string.IsNullOrEmpty(jsonStr)) { return; }
            SendWebSocket(jsonStr);
        }

        /// <summary>
        /// Sends an overlay removal built from a Guid.
        /// </summary>
        public void SendRemoveJson(ObsJsonRemove jsonRemove)
        {
            string jsonStr = ObsBLL.ConvertToJson(jsonRemove);
            if (string.IsNullOrEmpty(jsonStr)) { return; }
            SendWebSocket(jsonStr);
        }

        /// <summary>
        /// Same path for change messages; nothing in this class builds one.
        /// </summary>
        public void SendChangeJson(ObsJsonChange jsonChange)
        {
            string jsonStr = ObsBLL.ConvertToJson(jsonChange);
            if (string.IsNullOrEmpty(jsonStr)) { return; }
            SendWebSocket(jsonStr);
        }

        /// <summary>
        /// The single exit to the socket. It checks emptiness again, so the public senders cannot
        /// push an empty frame.
        /// </summary>
        private void SendWebSocket(string jsonStr)
        {
            if (!string.IsNullOrEmpty(jsonStr))
            {
                // The Fleck server singleton does the actual send; its delivery rules are defined
                // there.
                FleckServer.Instance().SendWebSocket(jsonStr);
            }
        }

        /// <summary>
        /// Adds one overlay at runtime: a new model joins the list and an add message with its
        /// config goes out under the same lock.
        /// </summary>
        public void AddNewDanmuModel(ItemObsListSetting.ShowItem obsSetting)
        {
            // Holding the semaphore keeps the worker loop from iterating while the list grows.
            semaphore.WaitOne();
            try
            {
                // A duplicate Guid is not checked. IndexOfSetting and the setting updates would
                // then reach only the first model with that Guid.
                OBSDanmuShowModel model = new OBSDanmuShowModel(obsSetting);
                danmuShowList.Add(model);
                //创建新的OBS连接初始化Json
                ObsJsonModel jsonModel = new ObsJsonModel(ObsJsonModel.Type.add);
                // The message carries only this overlay's config, so its count is 1.
                jsonModel.list.Add(ObsBLL.ConvertToObsJsonConfig(obsSetting));
                jsonModel.count = jsonModel.list.Count;
                // If serialising or sending fails, the model stays in the list while the error is
                // logged.
                SendModelJson(jsonModel);
            }
            catch (Exception err)
            {
                Log.Write(err.Message, Log.LogType.ERROR);
                System.Console.WriteLine("--------OBSAddDanmuModel" + err.Message);
            }
            // Released after the catch, so a logged failure still frees the loop.
            semaphore.Release();
        }

        /// <summary>
        /// Removes the first overlay whose setting Name equals tabName and tells the overlay to
        /// remove itself by Guid. An unknown name changes nothing.
        /// </summary>
        public void RemoveDanmuModel(string tabName)
        {
            semaphore.WaitOne();
            // Runs under the semaphore so the worker loop never iterates a list that is shrinking.
            for (int i = 0; i < danmuShowList.Count; i++)
            {
                OBSDanmuShowModel model = danmuShowList[i];
                // Matched by display Name rather than Guid, and case-sensitively.
                if (model.obsSetting.Name.Equals(tabName))
                {
                    // Any unread items in that model's queue are discarded with it.
                    danmuShowList.Remove(model);
                    ObsJsonRemove jsonRemove = new ObsJsonRemove(model.obsSetting.Guid);
                    SendRemoveJson(jsonRemove);
                    // Exits right after removal, because the list has just changed under the loop
                    // index.
                    break;
                }
            }
            semaphore.Release();
        }

        /// <summary>
        /// Tells every current overlay to remove itself, then empties the list. Queued items are
        /// discarded, and the worker loop keeps running with nothing to render.
        /// </summary>
        public void ClearShowList()
        {
            semaphore.WaitOne();
            // Removal messages go out while the list is still intact, one per model.
            foreach (OBSDanmuShowModel d in danmuShowList)
            {
                ObsJsonRemove jsonRemove = new ObsJsonRemove(d.obsSetting.Guid);
                SendRemoveJson(jsonRemove);
            }
            // Cleared only after the messages, under the same lock.
            danmuShowList.Clear();
            semaphore.Release();
        }
    }
}
