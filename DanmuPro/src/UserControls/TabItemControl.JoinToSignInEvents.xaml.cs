/*
 * Event handlers for a settings tab's join, follow, notice and sign-in panels, plus a reset for
 * the info settings. Each handler first returns if currentSetting is null. It then compares sender
 * by reference against named controls to pick one branch, copies that control's state into the
 * matching sub-object of currentSetting.FunctSetting, and calls SaveSetting. Color branches pass
 * the stored string to GetWpfColor, store the result, save, then convert it and paint a preview
 * rectangle. Text handlers store trimmed text and refresh a preview before saving. The role-filter
 * master boxes also drive the visibility and checked state of their child filter boxes.
 */
using CalabashTools;
using Calabash.Platform.Model;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting.ShowItem.Function;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
	/// <summary>
	/// TabItemControl.xaml 的交互逻辑
	/// </summary>
	public partial class TabItemControl : UserControl
	{
		#region 进场面板

		/// <summary>
		/// 普通弹幕进场颜色选择控件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void JoinColorSelectButton_Click(object sender, RoutedEventArgs e)
		{
			// Nothing is read, written or saved until a setting object is loaded, so clicks on an
			// unloaded tab are ignored.
			if (currentSetting == null)
			{
				return;
			}

			// The try covers GetWpfColor, SaveSetting, Convert and FillRectangle in every branch,
			// so any failure in one pick is logged rather than thrown back into the WPF event
			// loop.
			try
			{
				// Branches match on the exact button instance. A sender that matches none of the
				// buttons falls through and nothing changes. Each branch follows the same order:
				// pick, store, save, convert, paint.
				if (sender == NormalJoinRoleColorSelectButton)
				{
					// The currently stored string is handed to GetWpfColor, and whatever string it
					// returns is written back. What GetWpfColor returns for an unchanged or
					// abandoned pick therefore decides what gets saved.
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RoleColor);
					currentSetting.FunctSetting.JoinSetting.RoleColor = str;
					SaveSetting();
					// Convert runs after SaveSetting. If converting the string fails, the new
					// value is already persisted, but the preview rectangle keeps its old fill.
					var col = str.Convert();
					FillRectangle(NormalJoinRoleRectangle, col);
				}
				else if (sender == NormalJoinNameColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.UserColor);
					currentSetting.FunctSetting.JoinSetting.UserColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinNameRectangle, col);
				}
				else if (sender == NormalJoinVehicleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.VehicleColor);
					currentSetting.FunctSetting.JoinSetting.VehicleColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinVehicleRectangle, col);
				}
				else if (sender == NormalJoinActionColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinActColor);
					currentSetting.FunctSetting.JoinSetting.JoinActColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinActionRectangle, col);
				}
				else if (sender == NormalJoinLevelColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.LevelColor);
					currentSetting.FunctSetting.JoinSetting.LevelColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinLevelRectangle, col);
				}
				else if (sender == NormalJoinTitleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RankColor);
					currentSetting.FunctSetting.JoinSetting.RankColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinTitleRectangle, col);
				}
				else if (sender == NormalJoinRoomTitleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RoomRankColor);
					currentSetting.FunctSetting.JoinSetting.RoomRankColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinRoomTitleRectangle, col);
				}
				else if (sender == NormalJoinNobleTitleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RankLordColor);
					currentSetting.FunctSetting.JoinSetting.RankLordColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinNobleTitleRectangle, col);
				}
				else if (sender == NormalJoinPlatformVipColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.VipColor);
					currentSetting.FunctSetting.JoinSetting.VipColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinPlatformVipRectangle, col);
				}
				else if (sender == NormalJoinTimeColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinTimeColor);
					currentSetting.FunctSetting.JoinSetting.JoinTimeColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinTimeRectangle, col);
				}
				else if (sender == NormalJoinIndividualColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinIndividualColor);
					currentSetting.FunctSetting.JoinSetting.JoinIndividualColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(NormalJoinIndividualRectangle, col);
				}
				else if (sender == SuperMgrJoinRoleColorSelectButton)
				{
					// From here on, the branches write the Super* fields, a set separate from the
					// normal join colors above, and each one paints its own SuperMgr rectangle.
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperRoleColor);
					currentSetting.FunctSetting.JoinSetting.SuperRoleColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(SuperMgrJoinRoleRectangle, col);
				}
				else if (sender == SuperMgrJoinNameColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperUserColor);
					currentSetting.FunctSetting.JoinSetting.SuperUserColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(SuperMgrJoinNameRectangle, col);
				}
				else if (sender == SuperMgrJoinTimeColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperJoinTimeColor);
					currentSetting.FunctSetting.JoinSetting.SuperJoinTimeColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(SuperMgrJoinTimeRectangle, col);
				}
				else if (sender == SuperMgrJoinIndividualColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor);
					currentSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor = str;
					SaveSetting();
					var col = str.Convert();
					FillRectangle(SuperMgrJoinIndividualRectangle, col);
				}

			}
			catch (Exception ex)
			{
				// Only the exception message is logged; the stack trace is dropped and the
				// exception is not rethrown.
				Log.Write(ex.Message, Log.LogType.Error);
				return;
			}
		}

		/// <summary>
		/// 进场设置页面文本框内容改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void JoinTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// TextChanged is raised on every edit, so this guard also covers text changes that
			// happen before a setting is loaded.
			if (currentSetting == null)
			{
				return;
			}

			// This handler has no try/catch, unlike the color handlers, so an exception from the
			// refresh or from SaveSetting propagates to the caller.
			if (sender == NormalJoinShowStyleTextBox)
			{
				// Only the stored copy is trimmed; the text box keeps what was typed. For example,
				// "  {user} joined " is stored as "{user} joined". Because this runs on each
				// keystroke, every edit is also saved.
				currentSetting.FunctSetting.JoinSetting.JoinFormat = NormalJoinShowStyleTextBox.Text.ToString().Trim();
				// The preview is refreshed after the new format is assigned and before it is
				// saved.
				RefreshNormalJoinFormatDisplay();
				SaveSetting();
			}
			else if (sender == SuperMgrJoinShowStyleTextBox)
			{
				// Same flow as the normal format above, but it writes SuperFormat and refreshes
				// the super-manager preview.
				currentSetting.FunctSetting.JoinSetting.SuperFormat = SuperMgrJoinShowStyleTextBox.Text.ToString().Trim();
				RefreshSuperMgrJoinFormatDisplay();
				SaveSetting();
			}
		}

		#endregion

		#region 关注面板

		/// <summary>
		/// 关注设置复选框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FollowCheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			// IsChecked.Value throws InvalidOperationException if a box is in the indeterminate
			// (null) state. These checkboxes are assumed to be two-state.
			if (sender == FollowHeadCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsUserIcon = FollowHeadCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRoleCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsRole = FollowRoleCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowNameCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsUser = FollowNameCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowLevelCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsLevel = FollowLevelCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowTitleCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsRank = FollowTitleCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRoomTitleCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsRoomRank = FollowRoomTitleCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowNobleTitleCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsRankLord = FollowNobleTitleCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowPlatformVipCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsVip = FollowPlatformVipCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowTimeCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsFollowTime = FollowTimeCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRuleOnlyShowSelfDefinedVipListCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsOnlyVip = FollowRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRuleRoleFilterCheckBox)
			{
				//关注角色过滤复选框
				var isCheck = FollowRuleRoleFilterCheckBox.IsChecked.Value;
				//保存关注角色过滤标记
				currentSetting.FunctSetting.FollowSetting.IsRoleFilter = isCheck;
				//控制关注角色下子复选框的显示状态
				FollowRuleHostFilterCheckBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				//根据关注角色的过滤属性控制子复选框的选中状态
				FollowRuleHostFilterCheckBox.IsChecked = isCheck;
				// The other three child boxes follow the master exactly like the host box: shown
				// and checked when the master is on, collapsed and unchecked when it is off.
				FollowRuleRoomMgrFilterCheckBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				FollowRuleRoomMgrFilterCheckBox.IsChecked = isCheck;
				FollowRuleSuperMgrFilterCheckBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				FollowRuleSuperMgrFilterCheckBox.IsChecked = isCheck;
				FollowRuleAudienceFilterCheckBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				FollowRuleAudienceFilterCheckBox.IsChecked = isCheck;
				//关联保存关注角色下子复选框的过滤属性
				currentSetting.FunctSetting.FollowSetting.IsAnchorFilter = FollowRuleHostFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.FollowSetting.IsManagerFilter = FollowRuleRoomMgrFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.FollowSetting.IsSuperFilter = FollowRuleSuperMgrFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.FollowSetting.IsAudiFilter = FollowRuleAudienceFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRuleHostFilterCheckBox)
			{
				// A child box clicked on its own changes only its own flag. The master flag and
				// the other children are left as they were.
				currentSetting.FunctSetting.FollowSetting.IsAnchorFilter = FollowRuleHostFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRuleRoomMgrFilterCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsManagerFilter = FollowRuleRoomMgrFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRuleSuperMgrFilterCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsSuperFilter = FollowRuleSuperMgrFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRuleAudienceFilterCheckBox)
			{
				currentSetting.FunctSetting.FollowSetting.IsAudiFilter = FollowRuleAudienceFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == FollowRuleMinPlatformLevelCheckBox)
			{
				// Only the visibility of the level combo box follows this flag; its selected level
				// is neither read nor changed here.
				var isCheck = FollowRuleMinPlatformLevelCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.FollowSetting.IsLevelLimit = isCheck;
				FollowRuleMinPlatformLevelComboBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				SaveSetting();
			}
		}

		/// <summary>
		/// 字体选择按钮组
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FollowFontStyleSetButton_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			try
			{
				// The handler checks sender against the single font button, so wiring this handler
				// to another control would do nothing.
				if (sender == FollowFontStyleSetButton)
				{
					// The result goes into the class field font, which the notice and sign-in font
					// handlers also overwrite. After any of these handlers runs, font holds the
					// last font picked in whichever panel was used last.
					font = GetWpfFont(currentSetting.FunctSetting.FollowSetting.ContentFont);
					//应用后台存储的字体
					currentSetting.FunctSetting.FollowSetting.ContentFont = font;
					//保存配置文件
					SaveSetting();
				}
			}
			catch (Exception ex)
			{
				// A failure in the font pick or the save is logged by message only. When
				// GetWpfColor or GetWpfFont throws, the stored setting is unchanged because the
				// assignment comes after the call.
				Log.Write(ex.Message, Log.LogType.Error);
				return;
			}
		}

		/// <summary>
		/// 颜色选择按钮组
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FollowColorSelectButton_Click(object sender, RoutedEventArgs e)
		{
			//禁止关注设置实例为空时起用
			if (currentSetting == null)
			{
				return;
			}

			try
			{
				//用户角色---关注颜色设置
				if (sender == FollowRoleColorSelectButton)
				{
					//打开WPF调色板，选择颜色
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RoleColor);
					//将前台颜色添加到后台缓存
					currentSetting.FunctSetting.FollowSetting.RoleColor = str;
					//保存关注设置配置文件
					SaveSetting();

					//#FFFFFFFF 显示前台颜色
					var col = str.Convert();

					// The preview rectangle is painted only after the save has succeeded. If the
					// save fails, the rectangle keeps its old color even though the setting has
					// changed.
					FillRectangle(FollowRoleRectangle, col);
				}
				//用户昵称---关注颜色设置
				else if (sender == FollowNameColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.UserColor);
					currentSetting.FunctSetting.FollowSetting.UserColor = str;
					SaveSetting();

					var col = str.Convert();

					FillRectangle(FollowNameRectangle, col);
				}
				//等级---关注颜色设置
				else if (sender == FollowLevelColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.LevelColor);
					currentSetting.FunctSetting.FollowSetting.LevelColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(FollowLevelRectangle, col);
				}
				//标题--关注颜色设置
				else if (sender == FollowTitleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RankColor);
					currentSetting.FunctSetting.FollowSetting.RankColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(FollowTitleRectangle, col);
				}
				//直播间标题--关注颜色设置
				else if (sender == FollowRoomTitleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RoomRankColor);
					currentSetting.FunctSetting.FollowSetting.RoomRankColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(FollowRoomTitleRectangle, col);
				}
				//贵族标题--关注颜色设置
				else if (sender == FollowNobleTitleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.RankLordColor);
					currentSetting.FunctSetting.FollowSetting.RankLordColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(FollowNobleTitleRectangle, col);
				}
				//平台VIP--关注颜色设置
				else if (sender == FollowPlatfromVipColorSelectButton)
				{
					// The button is matched by its field name FollowPlatfromVipColorSelectButton,
					// while the rectangle it paints is FollowPlatformVipRectangle.
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.VipColor);
					currentSetting.FunctSetting.FollowSetting.VipColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(FollowPlatformVipRectangle, col);
				}
				//时间--关注颜色设置
				else if (sender == FollowTimeColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.FollowTimeColor);
					currentSetting.FunctSetting.FollowSetting.FollowTimeColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(FollowTimeRectangle, col);
				}
				//用户@他人--关注颜色设置
				else if (sender == FollowIndividualColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.FollowSetting.FollowIndividualColor);
					currentSetting.FunctSetting.FollowSetting.FollowIndividualColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(FollowIndividualRectangle, col);
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex.Message, Log.LogType.Error);
				return;
			}
		}

		/// <summary>
		/// 显示样式文本框文本改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FollowTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			if (sender == FollowShowStyleTextBox)
			{
				// The trimmed follow format is stored and previewed on every edit, then saved. As
				// with the join text box, there is no try/catch here.
				currentSetting.FunctSetting.FollowSetting.FollowFormat = FollowShowStyleTextBox.Text.ToString().Trim();
				RefreshFollowFormatDisplay();
				SaveSetting();
			}
		}

		#endregion

		#region 通知面板

		/// <summary>
		/// 通知类型复选框
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NoticeCheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			// Each notice-type box maps to one flag: info to IsInfo, error to IsErr, warning to
			// IsWarning. Each change is saved immediately.
			if (sender == NoticeInfoCheckBox)
			{
				currentSetting.FunctSetting.NoticeSetting.IsInfo = NoticeInfoCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == NoticeErrorCheckBox)
			{
				currentSetting.FunctSetting.NoticeSetting.IsErr = NoticeErrorCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == NoticeWarnCheckBox)
			{
				currentSetting.FunctSetting.NoticeSetting.IsWarning = NoticeWarnCheckBox.IsChecked.Value;
				SaveSetting();
			}
		}

		/// <summary>
		/// 字体选择按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NoticeFontStyleButton_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			try
			{
				if (sender == NoticeFontStyleButton)
				{
					// This shares the font field with the follow and sign-in handlers, so the
					// value left in it after this call is the notice font.
					font = GetWpfFont(currentSetting.FunctSetting.NoticeSetting.ContentFont);
					currentSetting.FunctSetting.NoticeSetting.ContentFont = font;
					SaveSetting();
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex.Message, Log.LogType.Error);
				return;
			}
		}

		/// <summary>
		/// 颜色选择按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void NoticeColorButton_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			try
			{
				//信息
				if (sender == NoticeInfoColorButton)
				{
					// The notice colors follow the same pick, store, save, convert, paint order as
					// the follow colors, using the notice rectangles.
					var str = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.InfoColor);
					currentSetting.FunctSetting.NoticeSetting.InfoColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(NoticeInfoColorRectangle, col);
				}
				//错误
				else if (sender == NoticeErrorButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.ErrColor);
					currentSetting.FunctSetting.NoticeSetting.ErrColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(NoticeErrorRectangle, col);
				}
				//警告
				else if (sender == NoticeWarnButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.NoticeSetting.WarningColor);
					currentSetting.FunctSetting.NoticeSetting.WarningColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(NoticeWarnRectangle, col);
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex.Message, Log.LogType.Error);
				return;
			}
		}

		#endregion

		#region 签到面板

		/// <summary>
		/// 签到信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SignInCheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			// Same mapping pattern as the follow panel, but it writes SignInSetting. This panel
			// also has a content flag (IsContent) and has no title-rank flag.
			if (sender == SignInHeaderCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsUserIcon = SignInHeaderCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInRoleCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsRole = SignInRoleCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == UserNameCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsUser = UserNameCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == UserContentCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsContent = UserContentCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == UserLevelCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsLevel = UserLevelCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == UserRoomTitleCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsRoomRank = UserRoomTitleCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == UserNobelTitleCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsRankLord = UserNobelTitleCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == PlatformVipCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsVip = PlatformVipCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInTimeCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsSignInTime = SignInTimeCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInOnlyVipCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsOnlyVip = SignInOnlyVipCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInRoleFilterCheckBox)
			{
				//签到角色过滤总开关
				var isCheck = SignInRoleFilterCheckBox.IsChecked.Value;
				//保存签到角色过滤标记
				currentSetting.FunctSetting.SignInSetting.IsRoleFilter = isCheck;
				//控制签到角色下子复选框的显示状态
				SignInAnchorFilterCheckBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				//根据签到角色的过滤属性控制子复选框的选中状态
				SignInAnchorFilterCheckBox.IsChecked = isCheck;
				// As in the follow panel, each child filter box is shown and checked together with
				// the master, or collapsed and unchecked with it.
				SignInManagerFilterCheckBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				SignInManagerFilterCheckBox.IsChecked = isCheck;
				SignInSuperFilterCheckBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				SignInSuperFilterCheckBox.IsChecked = isCheck;
				SignInAudiFilterCheckBox.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				SignInAudiFilterCheckBox.IsChecked = isCheck;
				//保存签到角色下子复选框的过滤属性
				currentSetting.FunctSetting.SignInSetting.IsAnchorFilter = SignInAnchorFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.SignInSetting.IsManagerFilter = SignInManagerFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.SignInSetting.IsSuperFilter = SignInSuperFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.SignInSetting.IsAudiFilter = SignInAudiFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInAnchorFilterCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsAnchorFilter = SignInAnchorFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInManagerFilterCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsManagerFilter = SignInManagerFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInSuperFilterCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsSuperFilter = SignInSuperFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInAudiFilterCheckBox)
			{
				currentSetting.FunctSetting.SignInSetting.IsAudiFilter = SignInAudiFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == SignInLevelLimitCheckBox)
			{
				// The level-limit flag controls the visibility of a whole wrap panel, whereas the
				// follow panel toggles only a combo box.
				var isCheck = SignInLevelLimitCheckBox.IsChecked.Value;
				//保存平台等级过滤设置
				currentSetting.FunctSetting.SignInSetting.IsLevelLimit = isCheck;
				//控制签到角色中平台最低等级面板的显示状态
				SignInMinPlatformLevelWrapPanel.Visibility = isCheck ? Visibility.Visible : Visibility.Collapsed;
				SaveSetting();
			}
		}

		/// <summary>
		/// 字体选择按钮组
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SignInFontStyleSetButton_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			try
			{
				if (sender == SignInFontStyleSetButton)
				{
					// The sign-in font result also lands in the shared font field before it is
					// stored in SignInSetting.ContentFont.
					font = GetWpfFont(currentSetting.FunctSetting.SignInSetting.ContentFont);
					//应用后台存储的字体
					currentSetting.FunctSetting.SignInSetting.ContentFont = font;
					//保存配置文件
					SaveSetting();
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex.Message, Log.LogType.Error);
				return;
			}
		}

		/// <summary>
		/// 颜色选择按钮
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SignInColorSelectButton_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			try
			{
				//用户角色---签到颜色设置
				if (sender == SignInRoleColorSelectButton)
				{
					//打开WPF调色板，选择颜色
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RoleColor);
					//将前台颜色添加到后台缓存
					currentSetting.FunctSetting.SignInSetting.RoleColor = str;
					//保存签到设置配置文件
					SaveSetting();

					//#FFFFFFFF 显示前台颜色
					var col = str.Convert();

					// The rectangle is painted last, so it changes only after the store and save
					// steps have succeeded.
					FillRectangle(SignInRoleRectangle, col);
				}
				//用户昵称---签到颜色设置
				else if (sender == UserNameColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.UserColor);
					currentSetting.FunctSetting.SignInSetting.UserColor = str;
					SaveSetting();

					var col = str.Convert();

					FillRectangle(UserNameRectangle, col);
				}
				//签到内容---签到颜色设置
				else if (sender == UserContentColorSelectButton)
				{
					// The sign-in panel has a content color that the follow panel lacks; it is
					// stored in ContentColor and previewed in UserContentRectangle.
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.ContentColor);
					currentSetting.FunctSetting.SignInSetting.ContentColor = str;
					SaveSetting();

					var col = str.Convert();

					FillRectangle(UserContentRectangle, col);
				}
				//等级---签到颜色设置
				else if (sender == UserLevelColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.LevelColor);
					currentSetting.FunctSetting.SignInSetting.LevelColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(UserLevelRectangle, col);
				}
				//直播间标题--签到颜色设置
				else if (sender == UserRoomTitleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RoomRankColor);
					currentSetting.FunctSetting.SignInSetting.RoomRankColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(UserRoomTitleRectangle, col);
				}
				//贵族标题--签到颜色设置
				else if (sender == UserNobelTitleColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.RankLordColor);
					currentSetting.FunctSetting.SignInSetting.RankLordColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(UserNobelTitleRectangle, col);
				}
				//平台VIP--签到颜色设置
				else if (sender == PlatformVipColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.VipColor);
					currentSetting.FunctSetting.SignInSetting.VipColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(PlatformVipRectangle, col);
				}
				//时间--签到颜色设置
				else if (sender == SignInTimeColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.SignInTimeColor);
					currentSetting.FunctSetting.SignInSetting.SignInTimeColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(SignInTimeRectangle, col);
				}
				//用户@他人--签到颜色设置
				else if (sender == SignInIndividualColorSelectButton)
				{
					var str = GetWpfColor(currentSetting.FunctSetting.SignInSetting.SignInIndividualColor);
					currentSetting.FunctSetting.SignInSetting.SignInIndividualColor = str;
					SaveSetting();

					var col = str.Convert();
					FillRectangle(SignInIndividualRectangle, col);
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex.Message, Log.LogType.Error);
				return;
			}
		}

		/// <summary>
		/// 显示样式文本框文本改变
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SignInShowStyleTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}

			if (sender == SignInShowStyleTextBox)
			{
				// The trimmed sign-in format is stored, previewed, then saved on each edit,
				// without a try/catch.
				currentSetting.FunctSetting.SignInSetting.SignInFormat = SignInShowStyleTextBox.Text.ToString().Trim();
				RefreshSignInFormatDisplay();
				SaveSetting();
			}
		}

		#endregion

		#region 信息面板

		/// <summary>
		/// 信息设置恢复默认
		/// </summary>
		private void InfoSetToDefault()
		{
			// The reset starts from whatever defaults the Info constructor gives.
			var info = new Info();
			//禁止为空时起用
			if (currentSetting == null || info == null)
			{
				return;
			}
			// The whole InfoSetting object is replaced, not updated field by field, so any code
			// still holding a reference to the old object keeps seeing the old values. The line
			// after this one forces IsInfoMenu to false, whatever the constructor default is,
			// before the save.
			currentSetting.FunctSetting.InfoSetting = info;
			//禁用信息设置菜单
			currentSetting.FunctSetting.InfoSetting.IsInfoMenu = false;
			//保存至配置文件
			SaveSetting();
		}
		#endregion
	}
}
