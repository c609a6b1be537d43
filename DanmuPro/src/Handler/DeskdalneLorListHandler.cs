/*
 * Keeps one display model per configured desktop list window, filters incoming items separately
 * for each window, and feeds a polling loop that pushes the results to the windows on the UI
 * thread. Incoming batches arrive through OnDanmuListReceive: setting updates matched by Guid are
 * applied first, then every item goes through the type-specific filter of each window, and a copy
 * is appended to that window's pending list. StartDeskdalneLorList must run first, because it
 * builds the models and the magnetism group from settings.ini and then starts StartDanmuCore. A
 * single semaphore serializes the receive path, the polling loop and runtime additions or removals
 * of windows.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace DanmuPro.Handler
{
	public class DeskdalneLorListHandler
	{
		/// <summary>
		/// Cap on a window's pending list. The first add that goes past it drops the 50 oldest
		/// entries, so a list that reaches 101 items shrinks to the newest 51.
		/// </summary>
		private const int MAX_SHOWLIST_COUNT = 100;

		/// <summary>
		/// Bound for cacheQueue. When the queue holds 1000 items, PushCacheQueue dequeues the
		/// oldest before it enqueues, so the count never exceeds 1000.
		/// </summary>
		private const int MAX_CACHEQUEUE_COUNT = 1000;

		/// <summary>
		/// Groups windows for magnetism. The first list window is the root and the others are its
		/// children. It is rebuilt when the root window is removed, and it becomes null once
		/// RemoveDanmuModel empties the list.
		/// </summary>
		private MagnetismHandler magnetismHandler;

		private Distribute.ClientProxy _clientProxy;

		private MainWindow _mainWindow;

		/// <summary>
		/// Bounded FIFO that only PushCacheQueue fills. It is not guarded by the semaphore.
		/// </summary>
		private Queue<Distribute.ShowItem> cacheQueue = new Queue<Distribute.ShowItem>();

		/// <summary>
		/// Holds one model per desktop list window, in settings order at init, with runtime
		/// additions appended. Every method here that reads or changes it holds the semaphore
		/// first.
		/// </summary>
		internal List<DeskdalneLorShowModel> danmuShowList = new List<DeskdalneLorShowModel>();

		/// <summary>
		/// A binary semaphore used as a mutex. It is not reentrant, so a method that holds it must
		/// not call another method here that waits on it.
		/// </summary>
		private Semaphore semaphore = new Semaphore(1, 1);

		/// <summary>
		/// Re-raised for each list window's OnWindowLocationChanged event, with that window as the
		/// sender.
		/// </summary>
		internal event EventHandler<LocationMessageEventArgs> OnDanmuListWindowLocationChanged;

		/// <summary>
		/// Only stores the window and the proxy singleton; models, windows and the polling loop are
		/// created later by StartDeskdalneLorList.
		/// </summary>
		public DeskdalneLorListHandler(MainWindow mainWindow)
		{
			_clientProxy = Distribute.ClientProxy.Instance();
			_mainWindow = mainWindow;
		}

		/// <summary>
		/// Behaves exactly like OnDanmuListReceive and differs only in the console tag it logs
		/// under.
		/// </summary>
		private void MainWindow_OnDeskdalneLorListDistribute(object sender, DeskdalneLorMessageEventArgs e)
		{
			if (e != null)
			{
				try
				{
					if (e.desktopListSetting != null && e.desktopListSetting.list != null && e.desktopListSetting.list.Count != 0)
					{
						HandleSetting(e.desktopListSetting);
					}
					if (e.danmus != null && e.danmus.Count != 0)
					{
						foreach (Distribute.ShowItem danmu in e.danmus)
						{
							if (danmu != null)
							{
								HandleDanmu(danmu);
							}
						}
					}
				}
				catch (Exception ex)
				{
					CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Exception);
					Console.WriteLine("--------------OnDeskdalneLorListDistribute:" + ex.Message + Environment.NewLine + ex.StackTrace);
				}
			}
		}

		/// <summary>
		/// Settings are applied before items, so items in the same batch are filtered with the
		/// updated settings. Null batches, empty lists and null items are skipped. Any exception is
		/// logged and swallowed, which drops the remaining items of that batch.
		/// </summary>
		internal void OnDanmuListReceive(DeskdalneLorMessageEventArgs e)
		{
			if (e != null)
			{
				try
				{
					if (e.desktopListSetting != null && e.desktopListSetting.list != null && e.desktopListSetting.list.Count != 0)
					{
						HandleSetting(e.desktopListSetting);
					}
					if (e.danmus != null && e.danmus.Count != 0)
					{
						foreach (Distribute.ShowItem danmu in e.danmus)
						{
							if (danmu != null)
							{
								HandleDanmu(danmu);
							}
						}
					}
				}
				catch (Exception ex)
				{
					CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Exception);
					Console.WriteLine("--------------OnDeskdalneLorListReceive:" + ex.Message + Environment.NewLine + ex.StackTrace);
				}
			}
		}

		/// <summary>
		/// Replaces the setting object of each model whose Guid matches an incoming entry; unknown
		/// Guids are ignored. Because entries are applied in order, a repeated Guid ends with its
		/// last entry. The exception is caught before Release, so the semaphore is freed either
		/// way.
		/// </summary>
		private void HandleSetting(Model.DesktopSettingModel.ItemDesktopListSetting desktopListSetting)
		{
			semaphore.WaitOne();
			try
			{
				foreach (Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem item in desktopListSetting.list)
				{
					int index = IndexOfSetting(item.Guid);
					if (index != -1)
					{
						danmuShowList[index].desktopSetting = item;
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("------HandleSetting:" + ex.Message);
			}
			semaphore.Release();
		}

		/// <summary>
		/// Linear scan that returns the index of the first model whose setting Guid equals guid, or
		/// -1 if none does. The caller must already hold the semaphore.
		/// </summary>
		private int IndexOfSetting(string guid)
		{
			int result = -1;
			for (int i = 0; i < danmuShowList.Count; i++)
			{
				if (danmuShowList[i].desktopSetting.Guid.Equals(guid))
				{
					result = i;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// For each window, picks the filter that matches the item's type, forces the result to
		/// false when that window is not started, and appends a fresh copy of the item if it
		/// passes. Runs under the semaphore, and the finally block releases it even if a filter
		/// throws.
		/// </summary>
		private void HandleDanmu(Distribute.ShowItem showItem)
		{
			semaphore.WaitOne();
			try
			{
			for (int i = 0; i < danmuShowList.Count; i++)
			{
				DeskdalneLorShowModel deskdalneLorShowModel = danmuShowList[i];
				Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function functSetting = deskdalneLorShowModel.desktopSetting.FunctSetting;
				// Stays true for a type that none of the branches below handles, so such items are
				// gated only by IsStarting.
				bool isShown = true;
				// Info, Notice, Error and Warning all count as notices; with the notice
				// menu off none of them are shown.
				if (showItem.type == Distribute.ShowItem.Type.Info || showItem.type == Distribute.ShowItem.Type.Error || showItem.type == Distribute.ShowItem.Type.Warning || showItem.type == Distribute.ShowItem.Type.Notice)
				{
					if (functSetting.NoticeSetting.IsNoticeMenu)
					{
						// Info and Notice share the single IsInfo switch.
						if (showItem.type == Distribute.ShowItem.Type.Info || showItem.type == Distribute.ShowItem.Type.Notice)
						{
							isShown = functSetting.NoticeSetting.IsInfo;
						}
						else if (showItem.type == Distribute.ShowItem.Type.Error)
						{
							isShown = functSetting.NoticeSetting.IsErr;
						}
						else if (showItem.type == Distribute.ShowItem.Type.Warning)
						{
							isShown = functSetting.NoticeSetting.IsWarning;
						}
					}
					else
					{
						isShown = false;
					}
				}
				else if (showItem.type == Distribute.ShowItem.Type.Chat)
				{
					// The cast depends on the type tag matching danmu's runtime type; on a
					// mismatch chat is null when it reaches FilterChat.
					Calabash.Platform.Model.ChatMessage chat = showItem.danmu as Calabash.Platform.Model.ChatMessage;
					isShown = FilterChat(chat, functSetting);
				}
				else if (showItem.type == Distribute.ShowItem.Type.Gift)
				{
					Calabash.Platform.Model.SendGiftMessage gift = showItem.danmu as Calabash.Platform.Model.SendGiftMessage;
					isShown = FilterGift(gift, functSetting);
				}
				else if (showItem.type == Distribute.ShowItem.Type.Join)
				{
					Calabash.Platform.Model.JoinRoomMessage join = showItem.danmu as Calabash.Platform.Model.JoinRoomMessage;
					isShown = FilterJoin(join, functSetting);
				}
				else if (showItem.type == Distribute.ShowItem.Type.Follow)
				{
					Calabash.Platform.Model.FollowMessage follow = showItem.danmu as Calabash.Platform.Model.FollowMessage;
					isShown = FilterFollow(follow, functSetting);
				}
				else if (showItem.type == Distribute.ShowItem.Type.SignIn)
				{
					// Sign-ins use the UserDanmu directly, without a cast to a subtype.
					Calabash.Platform.Model.UserDanmu signIn = showItem.danmu;
					isShown = FilterSignIn(signIn, functSetting);
				}
				// A stopped window receives nothing whatever its filters say. The filters have
				// still run by this point.
				if (!deskdalneLorShowModel.desktopSetting.IsStarting)
				{
					isShown = false;
				}
				if (isShown)
				{
					// Each window gets its own copy because DanmuCore sets the read flag and
					// timestamp per window. With one shared instance, the first window's pass
					// would mark the item as read for every window.
					Distribute.ShowItem newItem = GetNewItem(showItem);
					deskdalneLorShowModel.needShowList.Add(newItem);
					// Example: the add that makes the count 101 nulls and removes entries 0 to 49,
					// leaving the 51 newest.
					if (deskdalneLorShowModel.needShowList.Count > MAX_SHOWLIST_COUNT)
					{
						int dropCount = 50;
						for (int j = 0; j < dropCount; j++)
						{
							deskdalneLorShowModel.needShowList[j] = null;
						}
						deskdalneLorShowModel.needShowList.RemoveRange(0, dropCount);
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
		/// Starts at true, and each enabled rule can only clear it, so a chat passes only when no
		/// enabled rule rejects it. Every rule is evaluated even after one has failed. With the
		/// danmu menu off, every chat is rejected.
		/// </summary>
		private bool FilterChat(Calabash.Platform.Model.ChatMessage chat, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function functSetting)
		{
			bool passes = true;
			if (functSetting.DanmuSetting.IsDanmuMenu)
			{
				if (functSetting.DanmuSetting.IsOnlyVip)
				{
					// A null answer from IsInViplist counts as not VIP.
					bool? isVip = ViewBLL.MainViewBLL.IsInViplist(chat);
					if (!isVip.HasValue || !isVip.Value)
					{
						passes = false;
					}
				}
				// Keeps only texts strictly longer than LimitLength. With a limit of 5, a
				// 5-character message is rejected and a 6-character one passes.
				if (functSetting.DanmuSetting.IsOnlyLength && chat.Text.Length <= functSetting.DanmuSetting.LimitLength)
				{
					passes = false;
				}
				// A null or empty LimitStart disables the prefix rule even when IsOnlyStart is
				// set.
				if (functSetting.DanmuSetting.IsOnlyStart && !string.IsNullOrEmpty(functSetting.DanmuSetting.LimitStart) && !chat.Text.StartsWith(functSetting.DanmuSetting.LimitStart))
				{
					passes = false;
				}
				Calabash.Platform.Model.UserRole role = chat.FromUser.Role;
				// The role-filter flags reject their role only while IsRoleFilter is on. The Show
				// flags further down reject their role independently, so a role appears only when
				// neither rule excludes it.
				if (functSetting.DanmuSetting.IsRoleFilter)
				{
					if (functSetting.DanmuSetting.IsAnchorFilter && role == Calabash.Platform.Model.UserRole.Anchor)
					{
						passes = false;
					}
					if (functSetting.DanmuSetting.IsManagerFilter && role == Calabash.Platform.Model.UserRole.Assistant)
					{
						passes = false;
					}
					if (functSetting.DanmuSetting.IsSuperFilter && role == Calabash.Platform.Model.UserRole.SuperAssistant)
					{
						passes = false;
					}
					if (functSetting.DanmuSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.Audience)
					{
						passes = false;
					}
				}
				// A user with a grade must reach the configured level. A user without a grade is
				// rejected only when the configured level is above GetMinGrade, so a missing grade
				// is treated as the lowest grade.
				if (functSetting.DanmuSetting.IsMinLevel)
				{
					if (chat.FromUser.Grade != null)
					{
						if (chat.FromUser.Grade.Level < BLL.GradeBLL.GetGrade(functSetting.DanmuSetting.MinLevelList, _clientProxy))
						{
							passes = false;
						}
					}
					else if (BLL.GradeBLL.GetGrade(functSetting.DanmuSetting.MinLevelList, _clientProxy) > BLL.GradeBLL.GetMinGrade(_clientProxy))
					{
						passes = false;
					}
				}
				if (functSetting.DanmuSetting.IsWordFilter && BLL.ShieldBLL.IsShield(chat.Text, functSetting.DanmuSetting.Words))
				{
					passes = false;
				}
				if (!functSetting.DanmuSetting.ShowAudience && role == Calabash.Platform.Model.UserRole.Audience)
				{
					passes = false;
				}
				if (!functSetting.DanmuSetting.ShowAnchor && role == Calabash.Platform.Model.UserRole.Anchor)
				{
					passes = false;
				}
				if (!functSetting.DanmuSetting.ShowSuper && role == Calabash.Platform.Model.UserRole.SuperAssistant)
				{
					passes = false;
				}
				if (!functSetting.DanmuSetting.ShowManager && role == Calabash.Platform.Model.UserRole.Assistant)
				{
					passes = false;
				}
			}
			else
			{
				passes = false;
			}
			return passes;
		}

		/// <summary>
		/// Uses the same accumulate-rejections pattern as FilterChat. With the gift menu off, every
		/// gift is rejected.
		/// </summary>
		private bool FilterGift(Calabash.Platform.Model.SendGiftMessage gift, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function functSetting)
		{
			bool passes = true;
			if (functSetting.GiftSetting.IsGiftMenu)
			{
				if (functSetting.GiftSetting.IsOnlyVip)
				{
					bool? isVip = ViewBLL.MainViewBLL.IsInViplist(gift);
					if (!isVip.HasValue || !isVip.Value)
					{
						passes = false;
					}
				}
				Calabash.Platform.Model.UserRole role = gift.FromUser.Role;
				if (functSetting.GiftSetting.IsRoleFilter)
				{
					if (functSetting.GiftSetting.IsAnchorFilter && role == Calabash.Platform.Model.UserRole.Anchor)
					{
						passes = false;
					}
					if (functSetting.GiftSetting.IsManagerFilter && role == Calabash.Platform.Model.UserRole.Assistant)
					{
						passes = false;
					}
					if (functSetting.GiftSetting.IsSuperFilter && role == Calabash.Platform.Model.UserRole.SuperAssistant)
					{
						passes = false;
					}
					if (functSetting.GiftSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.Audience)
					{
						passes = false;
					}
				}
				// Free gifts pass only when IsFreeGift is set.
				if (!functSetting.GiftSetting.IsFreeGift && gift.IsFree)
				{
					passes = false;
				}
				// With IsPayGift off, every paid gift is rejected. With it on, the cost threshold
				// applies only when IsShowPay is also set.
				if (functSetting.GiftSetting.IsPayGift)
				{
					if (functSetting.GiftSetting.IsShowPay && !gift.IsFree)
					{
						Calabash.Platform.Model.Gift giftById = BLL.GiftBLL.GetGiftById(gift.GiftId);
						// If the gift lookup, its price list or the default currency is missing,
						// the cost rule is skipped and the gift passes it.
						if (giftById != null && giftById.Prices != null && Distribute.ClientProxy.Instance().DefaultCurrency != null)
						{
							string name = Distribute.ClientProxy.Instance().DefaultCurrency.Name;
							// Stays 0 when no price is in the default currency's name; both
							// products are then 0, and any positive Cost rejects the gift.
							decimal unitPrice = new decimal(0.0);
							foreach (Calabash.Platform.Model.Money price in giftById.Prices)
							{
								if (price.Current.Name == name)
								{
									unitPrice = price.Value;
									break;
								}
							}
							double cost = functSetting.GiftSetting.Cost;
							// The gift is rejected only when both the combo value and the count
							// value fall below Cost. Example: with unit price 2, Combo 3,
							// ActualCount 10 and Cost 15, the combo value is 6 but the count value
							// is 20, so the gift passes.
							if ((double)(gift.Combo * unitPrice) < cost && (double)(gift.ActualCount * unitPrice) < cost)
							{
								passes = false;
							}
						}
					}
				}
				else if (!gift.IsFree)
				{
					passes = false;
				}
				if (functSetting.GiftSetting.IsMinLevel)
				{
					if (gift.FromUser.Grade != null)
					{
						if (gift.FromUser.Grade.Level < BLL.GradeBLL.GetGrade(functSetting.GiftSetting.MinLevelList, _clientProxy))
						{
							passes = false;
						}
					}
					else if (BLL.GradeBLL.GetGrade(functSetting.GiftSetting.MinLevelList, _clientProxy) > BLL.GradeBLL.GetMinGrade(_clientProxy))
					{
						passes = false;
					}
				}
				// Merge on shows only HitTotal messages and merge off shows only the others, so
				// each gift message passes in exactly one of the two modes.
				if (functSetting.GiftSetting.IsGiftMerge)
				{
					if (!gift.HitTotal)
					{
						passes = false;
					}
				}
				else if (gift.HitTotal)
				{
					passes = false;
				}
			}
			else
			{
				passes = false;
			}
			return passes;
		}

		/// <summary>
		/// Uses the same pattern as FilterChat. Its role filter covers Assistant, SuperAssistant
		/// and Audience, with no Anchor check. The level rule uses IsLevelLimit and the same rule
		/// for users without a grade.
		/// </summary>
		private bool FilterJoin(Calabash.Platform.Model.JoinRoomMessage join, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function functSetting)
		{
			bool passes = true;
			if (functSetting.JoinSetting.IsJoinMenu)
			{
				if (functSetting.JoinSetting.IsOnlyVip)
				{
					bool? isVip = ViewBLL.MainViewBLL.IsInViplist(join);
					if (!isVip.HasValue || !isVip.Value)
					{
						passes = false;
					}
				}
				Calabash.Platform.Model.UserRole role = join.FromUser.Role;
				if (functSetting.JoinSetting.IsRoleFilter)
				{
					if (functSetting.JoinSetting.IsManagerFilter && role == Calabash.Platform.Model.UserRole.Assistant)
					{
						passes = false;
					}
					if (functSetting.JoinSetting.IsSuperFilter && role == Calabash.Platform.Model.UserRole.SuperAssistant)
					{
						passes = false;
					}
					if (functSetting.JoinSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.Audience)
					{
						passes = false;
					}
				}
				if (functSetting.JoinSetting.IsLevelLimit)
				{
					if (join.FromUser.Grade != null)
					{
						if (join.FromUser.Grade.Level < BLL.GradeBLL.GetGrade(functSetting.JoinSetting.MinLevelList, _clientProxy))
						{
							passes = false;
						}
					}
					else if (BLL.GradeBLL.GetGrade(functSetting.JoinSetting.MinLevelList, _clientProxy) > BLL.GradeBLL.GetMinGrade(_clientProxy))
					{
						passes = false;
					}
				}
			}
			else
			{
				passes = false;
			}
			return passes;
		}

		/// <summary>
		/// Uses the same pattern as FilterJoin, but its role filter covers only SuperAssistant and
		/// Audience.
		/// </summary>
		private bool FilterFollow(Calabash.Platform.Model.FollowMessage follow, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function functSetting)
		{
			bool passes = true;
			if (functSetting.FollowSetting.IsFollowMenu)
			{
				if (functSetting.FollowSetting.IsOnlyVip)
				{
					bool? isVip = ViewBLL.MainViewBLL.IsInViplist(follow);
					if (!isVip.HasValue || !isVip.Value)
					{
						passes = false;
					}
				}
				Calabash.Platform.Model.UserRole role = follow.FromUser.Role;
				if (functSetting.FollowSetting.IsRoleFilter)
				{
					if (functSetting.FollowSetting.IsSuperFilter && role == Calabash.Platform.Model.UserRole.SuperAssistant)
					{
						passes = false;
					}
					if (functSetting.FollowSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.Audience)
					{
						passes = false;
					}
				}
				if (functSetting.FollowSetting.IsLevelLimit)
				{
					if (follow.FromUser.Grade != null)
					{
						if (follow.FromUser.Grade.Level < BLL.GradeBLL.GetGrade(functSetting.FollowSetting.MinLevelList, _clientProxy))
						{
							passes = false;
						}
					}
					else if (BLL.GradeBLL.GetGrade(functSetting.FollowSetting.MinLevelList, _clientProxy) > BLL.GradeBLL.GetMinGrade(_clientProxy))
					{
						passes = false;
					}
				}
			}
			else
			{
				passes = false;
			}
			return passes;
		}

		/// <summary>
		/// Uses the same pattern as FilterJoin, but its role filter covers only Assistant and
		/// Audience.
		/// </summary>
		private bool FilterSignIn(Calabash.Platform.Model.UserDanmu signIn, Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function functSetting)
		{
			bool passes = true;
			if (functSetting.SignInSetting.IsSignInMenu)
			{
				if (functSetting.SignInSetting.IsOnlyVip)
				{
					bool? isVip = ViewBLL.MainViewBLL.IsInViplist(signIn);
					if (!isVip.HasValue || !isVip.Value)
					{
						passes = false;
					}
				}
				Calabash.Platform.Model.UserRole role = signIn.FromUser.Role;
				if (functSetting.SignInSetting.IsRoleFilter)
				{
					if (functSetting.SignInSetting.IsManagerFilter && role == Calabash.Platform.Model.UserRole.Assistant)
					{
						passes = false;
					}
					if (functSetting.SignInSetting.IsAudiFilter && role == Calabash.Platform.Model.UserRole.Audience)
					{
						passes = false;
					}
				}
				if (functSetting.SignInSetting.IsLevelLimit)
				{
					if (signIn.FromUser.Grade != null)
					{
						if (signIn.FromUser.Grade.Level < BLL.GradeBLL.GetGrade(functSetting.SignInSetting.MinLevelList, _clientProxy))
						{
							passes = false;
						}
					}
					else if (BLL.GradeBLL.GetGrade(functSetting.SignInSetting.MinLevelList, _clientProxy) > BLL.GradeBLL.GetMinGrade(_clientProxy))
					{
						passes = false;
					}
				}
			}
			else
			{
				passes = false;
			}
			return passes;
		}

		/// <summary>
		/// Copies the listed fields one by one. The danmu object stays shared with the source,
		/// while the read flags and timestamps become independent per copy. A null item yields
		/// null.
		/// </summary>
		private Distribute.ShowItem GetNewItem(Distribute.ShowItem item)
		{
			if (item == null)
			{
				return null;
			}
			Distribute.ShowItem showItem = new Distribute.ShowItem();
			showItem.index = item.index;
			showItem.type = item.type;
			showItem.danmu = item.danmu;
			showItem.message = item.message;
			showItem.signInMessage = item.signInMessage;
			showItem.showTimeStampDesktopMode = item.showTimeStampDesktopMode;
			showItem.showTimeStampOBSMode = item.showTimeStampOBSMode;
			showItem.showTimeStampFullScreenMode = item.showTimeStampFullScreenMode;
			showItem.isDesktopModeRead = item.isDesktopModeRead;
			showItem.isOBSModeRead = item.isOBSModeRead;
			showItem.isFullScreenModeRead = item.isFullScreenModeRead;
			return showItem;
		}

		/// <summary>
		/// The order matters: the models and the magnetism group must exist before the polling loop
		/// reads danmuShowList.
		/// </summary>
		public void StartDeskdalneLorList()
		{
			InitDanmuShowList();
			BLL.AppBLL.StartThread(StartDanmuCore);
		}

		/// <summary>
		/// Rebuilds danmuShowList from settings.ini under the semaphore. If desktopSetting or
		/// desktopListSetting is null, nothing happens. Unlike AddNewDanmuModel, this method does
		/// not call Show on the windows. InitDesktopWindowStyle runs both before and after
		/// OnInitChangeListDisplaying.
		/// </summary>
		private void InitDanmuShowList()
		{
			Settings settings = Settings.Instance("settings.ini");
			if (settings.desktopSetting != null && settings.desktopSetting.desktopListSetting != null)
			{
				semaphore.WaitOne();
				danmuShowList.Clear();
				for (int i = 0; i < settings.desktopSetting.desktopListSetting.list.Count; i++)
				{
					Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem showItem = settings.desktopSetting.desktopListSetting.list[i];
					DeskdalneLorShowModel deskdalneLorShowModel = new DeskdalneLorShowModel(showItem, _mainWindow);
					deskdalneLorShowModel.danmuListWindow.OnWindowLocationChanged += DanmuListWindowLocationChanged;
					danmuShowList.Add(deskdalneLorShowModel);
					ViewBLL.DanmuListWindowViewBLL.InitDesktopWindowStyle(deskdalneLorShowModel);
					ViewBLL.DanmuListWindowViewBLL.OnInitChangeListDisplaying(deskdalneLorShowModel, showItem);
					ViewBLL.DanmuListWindowViewBLL.InitDesktopWindowStyle(deskdalneLorShowModel);
				}
				// The first list window becomes the root, and the remaining list windows plus the
				// tycoon window become its children. With no list windows, the tycoon window
				// becomes the root on its own.
				if (danmuShowList.Count > 0)
				{
					magnetismHandler = new MagnetismHandler(danmuShowList[0].danmuListWindow);
					for (int j = 1; j < danmuShowList.Count; j++)
					{
						magnetismHandler.AddChild(danmuShowList[j].danmuListWindow);
					}
					magnetismHandler.AddChild(_mainWindow.tycoonDanmuHandler.danmuShow.tycoonDanmuWindow);
				}
				if (magnetismHandler == null)
				{
					magnetismHandler = new MagnetismHandler(_mainWindow.tycoonDanmuHandler.danmuShow.tycoonDanmuWindow);
				}
				semaphore.Release();
				return;
			}
		}

		/// <summary>
		/// Forwards the event with the original sender, and only when a handler is attached.
		/// </summary>
		private void DanmuListWindowLocationChanged(object sender, LocationMessageEventArgs e)
		{
			if (this.OnDanmuListWindowLocationChanged != null)
			{
				this.OnDanmuListWindowLocationChanged(sender, e);
			}
		}

		/// <summary>
		/// Runs about every 50 ms holding the semaphore during each pass; an exception ends the
		/// loop for good after the semaphore is released.
		/// </summary>
		private void StartDanmuCore()
		{
			try
			{
				while (true)
				{
					semaphore.WaitOne();
					try
					{
						DanmuCore();
					}
					finally
					{
						semaphore.Release();
					}
					// Sleeping outside the semaphore lets the receive path and window changes take
					// their turn between passes.
					Thread.Sleep(50);
				}
			}
			catch (Exception ex)
			{
				CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Exception);
				Console.WriteLine("---StartDeskdalneLorCore:" + ex.Message);
			}
		}

		/// <summary>
		/// Runs with the semaphore held. New items in each window are marked as read and stamped
		/// with the current second; read items that have been visible longer than DisapplearSeconds
		/// are removed and counted. The UI work is queued with BeginInvoke, so this thread does not
		/// wait for the windows.
		/// </summary>
		private void DanmuCore()
		{
			for (int i = 0; i < danmuShowList.Count; i++)
			{
				DeskdalneLorShowModel showModel = danmuShowList[i];
				int deleteCount = 0;
				List<Distribute.ShowItem> unshowList = new List<Distribute.ShowItem>();
				for (int j = 0; j < showModel.needShowList.Count; j++)
				{
					Distribute.ShowItem item = showModel.needShowList[j];
					if (item != null)
					{
						if (item.isDesktopModeRead)
						{
							// Example: with DisapplearSeconds at 10, an item stamped at second 100
							// is removed on the first pass at second 111 (a difference of 11), not
							// at 110.
							if (showModel.desktopSetting.StyleSetting.IsDisapplear && CalabashTools.DateTimeBLL.CurrentSecondStamp() - item.showTimeStampDesktopMode > showModel.desktopSetting.StyleSetting.DisapplearSeconds)
							{
								deleteCount++;
								lock (showModel.needShowList)
								{
									// Removing while indexing forward shifts the next item into
									// slot j, so that item is skipped on this pass and checked on
									// the next one.
									showModel.needShowList.Remove(item);
								}
							}
						}
						else
						{
							unshowList.Add(item);
							item.isDesktopModeRead = true;
							item.showTimeStampDesktopMode = CalabashTools.DateTimeBLL.CurrentSecondStamp();
						}
					}
				}
				// The delegate captures this pass's deleteCount and unshowList: the panel drops
				// that many entries and then appends the new items. A delegate is queued on every
				// pass, even when nothing has changed.
				Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
				{
					try
					{
						showModel.danmuListWindow.DeledteFromPanel(deleteCount);
						foreach (Distribute.ShowItem item2 in unshowList)
						{
							showModel.danmuListWindow.AddToPanel(item2, showModel.desktopSetting);
						}
						long now = CalabashTools.DateTimeBLL.CurrentMillisStamp();
						// Info panels refresh at most once per second per window, measured in
						// milliseconds against lastSetInfo. Because lastSetInfo starts at 0, the
						// first pass always refreshes.
						if (now - showModel.lastSetInfo > 1000)
						{
							showModel.danmuListWindow.SetRoomInfo(showModel.desktopSetting, Distribute.ClientProxy.Instance().PlatformPropertyList);
							// Each OBS figure falls back to 0 while obsInfo is null.
							int lastTotalFrame = (MainWindow.obsInfo != null) ? MainWindow.obsInfo.totalFrame : 0;
							int lastLostFrame = (MainWindow.obsInfo != null) ? MainWindow.obsInfo.lostFrame : 0;
							int lastFps = (MainWindow.obsInfo != null) ? MainWindow.obsInfo.fps : 0;
							int lastSpeed = (MainWindow.obsInfo != null) ? MainWindow.obsInfo.speed : 0;
							showModel.danmuListWindow.SetOBSInfo(showModel.desktopSetting, lastTotalFrame, lastLostFrame, lastFps, lastSpeed);
							showModel.danmuListWindow.SetPCInfo(showModel.desktopSetting, BLL.PCInfoBLL.GetCPUData(), BLL.PCInfoBLL.GetMemoryData());
							showModel.danmuListWindow.SetVALVOZOInfo(showModel.desktopSetting, Model.Storage.TimerStorage.Instance().GetStartDuration(), CalabashTools.DateTimeBLL.GetTimeHHMMNow(), Distribute.ClientProxy.Instance().DanmuInfo);
							showModel.lastSetInfo = now;
						}
					}
					catch (Exception ex)
					{
						CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Exception);
					}
				});
			}
		}

		/// <summary>
		/// When full, the queue drops its oldest entry first, so it keeps the latest 1000 items.
		/// Exceptions are logged and swallowed.
		/// </summary>
		public void PushCacheQueue(Distribute.ShowItem showItem)
		{
			try
			{
				if (cacheQueue.Count >= MAX_CACHEQUEUE_COUNT)
				{
					cacheQueue.Dequeue();
				}
				cacheQueue.Enqueue(showItem);
			}
			catch (Exception ex)
			{
				CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Exception);
			}
		}

		/// <summary>
		/// Creates and shows a window at runtime under the semaphore. It becomes the magnetism root
		/// if there is none, and a child otherwise. An exception is logged, and the semaphore is
		/// still released.
		/// </summary>
		public void AddNewDanmuModel(Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem desktopSetting)
		{
			semaphore.WaitOne();
			try
			{
				DeskdalneLorShowModel deskdalneLorShowModel = new DeskdalneLorShowModel(desktopSetting, _mainWindow);
				deskdalneLorShowModel.danmuListWindow.OnWindowLocationChanged += DanmuListWindowLocationChanged;
				danmuShowList.Add(deskdalneLorShowModel);
				deskdalneLorShowModel.danmuListWindow.Show();
				ViewBLL.DanmuListWindowViewBLL.InitDesktopWindowStyle(deskdalneLorShowModel);
				if (magnetismHandler == null)
				{
					magnetismHandler = new MagnetismHandler(deskdalneLorShowModel.danmuListWindow);
				}
				else
				{
					magnetismHandler.AddChild(deskdalneLorShowModel.danmuListWindow);
				}
			}
			catch (Exception ex)
			{
				CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.Exception);
				Console.WriteLine("--------AddDanmuModel" + ex.Message);
			}
			semaphore.Release();
		}

		/// <summary>
		/// Matches by setting Name, not Guid, and closes and removes only the first match. If that
		/// window was the magnetism root, the group is rebuilt from the remaining list windows
		/// without the tycoon window, or set to null when none remain.
		/// </summary>
		public void RemoveDanmuModel(string tabName)
		{
			semaphore.WaitOne();
			DeskdalneLorShowModel deskdalneLorShowModel = null;
			for (int i = 0; i < danmuShowList.Count; i++)
			{
				DeskdalneLorShowModel deskdalneLorShowModel2 = danmuShowList[i];
				if (deskdalneLorShowModel2.desktopSetting.Name.Equals(tabName))
				{
					deskdalneLorShowModel = deskdalneLorShowModel2;
					deskdalneLorShowModel2.danmuListWindow.Close();
					danmuShowList.Remove(deskdalneLorShowModel2);
					Console.WriteLine("--------RemoveDanmuModel" + tabName);
					break;
				}
			}
			if (deskdalneLorShowModel != null && deskdalneLorShowModel.danmuListWindow == magnetismHandler.MainWindow)
			{
				if (danmuShowList.Count > 0)
				{
					magnetismHandler = new MagnetismHandler(danmuShowList[0].danmuListWindow);
					for (int j = 1; j < danmuShowList.Count; j++)
					{
						magnetismHandler.AddChild(danmuShowList[j].danmuListWindow);
					}
				}
				else
				{
					magnetismHandler = null;
				}
			}
			semaphore.Release();
		}

		/// <summary>
		/// Closes every list window and empties the list under the semaphore; magnetismHandler is
		/// left as it is.
		/// </summary>
		public void ClearShowList()
		{
			semaphore.WaitOne();
			foreach (DeskdalneLorShowModel danmuShow in danmuShowList)
			{
				danmuShow.danmuListWindow.Close();
			}
			danmuShowList.Clear();
			semaphore.Release();
		}
	}
}
