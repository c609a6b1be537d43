/*
 * Event handlers for the gift and entry ("join") settings of an OBSTabItem tab. Each handler works
 * out which control raised the event by comparing sender against the named controls. It copies
 * that control's value into currentSetting.FunctSetting.GiftSetting or JoinSetting, then persists
 * the change with SaveSetting. Changes that affect what is displayed also call
 * AppBLL.SendUpdateModelJson with a key and this tab's tabItemGuid. Within a branch the order is
 * always: update the model, refresh any preview, save, then notify. Filter and rule options are
 * saved without any notification.
 */
using CalabashTools;
using Calabash.Widget;
using DanmuPro.BLL;
using DanmuPro.Controls.NumberTextBox;
using DanmuPro.Model;
using static DanmuPro.Model.ObsJsonModel;
using static DanmuPro.Model.ObsSettingModel;
using static DanmuPro.Model.ObsSettingModel.ItemObsListSetting;
using Microsoft.Win32;
using System;
using System.Drawing.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Type = DanmuPro.Model.ObsJsonModel.Type;

namespace DanmuPro.UserControls
{
    using Log = CalabashTools.Log; // inside namespace DanmuPro.*, Log would bind to the namespace DanmuPro.Log
	public partial class OBSTabItem : UserControl
	{
		private void GiftTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Every handler here starts with this guard, so events raised while no setting is
			// loaded change nothing and save nothing.
			if (currentSetting == null)
			{
				return;
			}
			// Only four senders are handled; text changes from any other box routed here are
			// ignored.
			if (sender == FreeGiftShowStyleTextBox)
			{
				// Trim drops surrounding whitespace, so typing "  abc " stores "abc"; the preview
				// is then rebuilt from the stored value rather than the raw text.
				currentSetting.FunctSetting.GiftSetting.FreeFormat = FreeGiftShowStyleTextBox.Text.ToString().Trim();
				RefreshFreeGiftFormatDisplay();
				SaveSetting();
				// The notice goes out only after the model has been updated and saved, so the
				// notified key refers to the new format.
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("free_format"), tabItemGuid, Type.update);
			}
			else if (sender == GiftRuleShieldTextBox)
			{
				// Shield words only affect filtering, so they are saved without sending an update
				// notice.
				currentSetting.FunctSetting.GiftSetting.ShieldWords = GiftRuleShieldTextBox.Text.ToString().Trim();
				SaveSetting();
			}
			else
			{
				if (sender == PayGiftValueTextBox)
				{
					// An empty or whitespace-only box is skipped, so clearing the field keeps the
					// previous Cost instead of writing a value.
					if (!string.IsNullOrEmpty(PayGiftValueTextBox.Text.ToString().Trim()))
					{
						// The value is read from the NumberTextBox's Number property, not by
						// parsing Text; the text is only used for the emptiness check above.
						double @double = PayGiftValueTextBox.Number;
						currentSetting.FunctSetting.GiftSetting.Cost = @double;
						SaveSetting();
					}
				}
				else if (sender == PayGiftShowStyleTextBox)
				{
					currentSetting.FunctSetting.GiftSetting.PayFormat = PayGiftShowStyleTextBox.Text.ToString().Trim();
					RefreshPayGiftFormatDisplay();
					SaveSetting();
					// Mirrors the free-format branch above, but with the pay format, its own
					// preview refresh and its own key.
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("pay_format"), tabItemGuid, Type.update);
				}
			}
		}

		/// <summary>
		/// Every display checkbox follows one pattern: copy IsChecked into the matching JoinSetting
		/// flag, save, then notify with a key. Keys starting "join_n." go with the normal-entry
		/// flags and keys starting "join_super." go with the super-manager flags. Using
		/// IsChecked.Value requires a two-state checkbox; a null IsChecked would throw here.
		/// </summary>
		private void JoinCheckBox_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}
			if (sender == NormalJoinHeadCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsUserIcon = NormalJoinHeadCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.icon.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinRoleCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsRole = NormalJoinRoleCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.role.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinNameCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsUser = NormalJoinNameCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.user_name.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinVehicleCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsVehicle = NormalJoinVehicleCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.vehicle.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinActionCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsJoinAct = NormalJoinActionCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.action.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinLevelCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsLevel = NormalJoinLevelCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.level.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinTitleCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsRank = NormalJoinTitleCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.rank.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinRoomTitleCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsRoomRank = NormalJoinRoomTitleCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.rankroom.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinNobleTitleCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsRankLord = NormalJoinNobleTitleCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.ranklord.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinPlatformVipCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsVip = NormalJoinPlatformVipCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.vip.show"), tabItemGuid, Type.update);
			}
			else if (sender == NormalJoinTimeCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsJoinTime = NormalJoinTimeCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.time.show"), tabItemGuid, Type.update);
			}
			else if (sender == SuperMgrJoinHeadCheckBox)
			{
				// From here the branches cover the super-manager entry line, which has a smaller
				// set of toggles (icon, role, name, time) than the normal entry.
				currentSetting.FunctSetting.JoinSetting.IsSuperUserIcon = SuperMgrJoinHeadCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.icon.show"), tabItemGuid, Type.update);
			}
			else if (sender == SuperMgrJoinRoleCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsSuperRole = SuperMgrJoinRoleCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.role.show"), tabItemGuid, Type.update);
			}
			else if (sender == SuperMgrJoinNameCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsSuperUser = SuperMgrJoinNameCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.user_name.show"), tabItemGuid, Type.update);
			}
			else if (sender == SuperMgrJoinTimeCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsSuperJoinTime = SuperMgrJoinTimeCheckBox.IsChecked.Value;
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.time.show"), tabItemGuid, Type.update);
			}
			else if (sender == JoinRuleOnlyShowSelfDefinedVipListCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsOnlyVip = JoinRuleOnlyShowSelfDefinedVipListCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == JoinRuleRoleFilterCheckBox)
			{
				// This is the master role-filter switch. It shows or hides the per-role panel and
				// forces all four role checkboxes to its own state.
				bool isChecked = JoinRuleRoleFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.JoinSetting.IsRoleFilter = isChecked;
				if (isChecked)
				{
					JoinRuleRoleWrapPanel.Visibility = Visibility.Visible;
				}
				else
				{
					JoinRuleRoleWrapPanel.Visibility = Visibility.Collapsed;
				}
				// Setting IsChecked in code does not raise Click, so the per-role branches below
				// never run for these changes. That is why the four flags are copied from the
				// boxes right after this.
				JoinRuleHostFilterCheckBox.IsChecked = isChecked;
				JoinRuleRoomMgrFilterCheckBox.IsChecked = isChecked;
				JoinRuleSuperMgrFilterCheckBox.IsChecked = isChecked;
				JoinRuleAudienceFilterCheckBox.IsChecked = isChecked;
				// After the assignments above, all four role flags equal isChecked. For example,
				// unchecking the master clears IsAnchorFilter, IsManagerFilter, IsSuperFilter and
				// IsAudiFilter in one save.
				currentSetting.FunctSetting.JoinSetting.IsAnchorFilter = JoinRuleHostFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.JoinSetting.IsManagerFilter = JoinRuleRoomMgrFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.JoinSetting.IsSuperFilter = JoinRuleSuperMgrFilterCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.JoinSetting.IsAudiFilter = JoinRuleAudienceFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == JoinRuleHostFilterCheckBox)
			{
				// The individual role boxes update only their own flag. They never change
				// IsRoleFilter or the master checkbox, even when all four end up unchecked.
				currentSetting.FunctSetting.JoinSetting.IsAnchorFilter = JoinRuleHostFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == JoinRuleRoomMgrFilterCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsManagerFilter = JoinRuleRoomMgrFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == JoinRuleSuperMgrFilterCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsSuperFilter = JoinRuleSuperMgrFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == JoinRuleAudienceFilterCheckBox)
			{
				currentSetting.FunctSetting.JoinSetting.IsAudiFilter = JoinRuleAudienceFilterCheckBox.IsChecked.Value;
				SaveSetting();
			}
			else if (sender == JoinRuleMinPlatformLevelCheckBox)
			{
				// The minimum-level switch stores IsLevelLimit and toggles the panel that holds
				// the level input. The level value itself is not read or written here.
				bool isChecked2 = JoinRuleMinPlatformLevelCheckBox.IsChecked.Value;
				currentSetting.FunctSetting.JoinSetting.IsLevelLimit = isChecked2;
				if (isChecked2)
				{
					JoinRuleMinPlatformLevelWrapPanel.Visibility = Visibility.Visible;
				}
				else
				{
					JoinRuleMinPlatformLevelWrapPanel.Visibility = Visibility.Collapsed;
				}
				SaveSetting();
			}
		}

		/// <summary>
		/// The stored font is passed to GetWpfFont and its result is written back. Any exception is
		/// only logged by message, so the setting, save and notice are skipped if the failure
		/// happens before the assignment.
		/// </summary>
		private void JoinFontStyleSetButton_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}
			try
			{
				if (sender == NormalJoinFontStyleSetButton)
				{
					// The result also goes into the shared font field, so that field holds
					// whichever font was chosen last, normal or super-manager.
					font = GetWpfFont(currentSetting.FunctSetting.JoinSetting.JoinFont);
					currentSetting.FunctSetting.JoinSetting.JoinFont = font;
					SaveSetting();
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.fontSplitForWSfamily"), tabItemGuid, Type.update);
				}
				else if (sender == SuperMgrJoinFontStyleSetButton)
				{
					font = GetWpfFont(currentSetting.FunctSetting.JoinSetting.SuperFont);
					currentSetting.FunctSetting.JoinSetting.SuperFont = font;
					SaveSetting();
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.fontSplitForWSfamily"), tabItemGuid, Type.update);
				}
			}
			catch (Exception value)
			{
				Log.Write(value.Message, Log.LogType.Error);
			}
		}

		/// <summary>
		/// Each colour button passes the stored colour string to GetWpfColor, converts the result
		/// to a media Color with ColorUtils.Convert, stores and saves the string, paints the
		/// matching preview rectangle, and then notifies. The whole method sits in one try block,
		/// so any failure is logged and the remaining steps of that branch are skipped.
		/// </summary>
		private void JoinColorSelectButton_Click(object sender, RoutedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}
			try
			{
				if (sender == NormalJoinRoleColorSelectButton)
				{
					string wpfColor = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RoleColor);
					// Here the conversion runs before the assignment. If ColorUtils.Convert
					// throws, the stored colour and the saved setting stay unchanged.
					Color mediaColor = ColorUtils.Convert(wpfColor);
					currentSetting.FunctSetting.JoinSetting.RoleColor = wpfColor;
					SaveSetting();
					// The swatch is painted only after saving, so it shows a colour that has
					// already been persisted.
					FillRectangle(NormalJoinRoleRectangle, mediaColor);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.role.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinNameColorSelectButton)
				{
					string wpfColor2 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.UserColor);
					Color color = ColorUtils.Convert(wpfColor2);
					currentSetting.FunctSetting.JoinSetting.UserColor = wpfColor2;
					SaveSetting();
					FillRectangle(NormalJoinNameRectangle, color);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.user_name.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinVehicleColorSelectButton)
				{
					string wpfColor3 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.VehicleColor);
					Color color2 = ColorUtils.Convert(wpfColor3);
					currentSetting.FunctSetting.JoinSetting.VehicleColor = wpfColor3;
					SaveSetting();
					FillRectangle(NormalJoinVehicleRectangle, color2);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.vehicle.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinActionColorSelectButton)
				{
					string wpfColor4 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinActColor);
					Color color3 = ColorUtils.Convert(wpfColor4);
					currentSetting.FunctSetting.JoinSetting.JoinActColor = wpfColor4;
					SaveSetting();
					FillRectangle(NormalJoinActionRectangle, color3);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.action.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinLevelColorSelectButton)
				{
					string wpfColor5 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.LevelColor);
					Color color4 = ColorUtils.Convert(wpfColor5);
					currentSetting.FunctSetting.JoinSetting.LevelColor = wpfColor5;
					SaveSetting();
					FillRectangle(NormalJoinLevelRectangle, color4);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.level.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinTitleColorSelectButton)
				{
					string wpfColor6 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RankColor);
					Color color5 = ColorUtils.Convert(wpfColor6);
					currentSetting.FunctSetting.JoinSetting.RankColor = wpfColor6;
					SaveSetting();
					FillRectangle(NormalJoinTitleRectangle, color5);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.rank.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinRoomTitleColorSelectButton)
				{
					string wpfColor7 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RoomRankColor);
					Color color6 = ColorUtils.Convert(wpfColor7);
					currentSetting.FunctSetting.JoinSetting.RoomRankColor = wpfColor7;
					SaveSetting();
					FillRectangle(NormalJoinRoomTitleRectangle, color6);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.rankroom.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinNobleTitleColorSelectButton)
				{
					string wpfColor8 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.RankLordColor);
					Color color7 = ColorUtils.Convert(wpfColor8);
					currentSetting.FunctSetting.JoinSetting.RankLordColor = wpfColor8;
					SaveSetting();
					FillRectangle(NormalJoinNobleTitleRectangle, color7);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.ranklord.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinPlatformVipColorSelectButton)
				{
					string wpfColor9 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.VipColor);
					Color color8 = ColorUtils.Convert(wpfColor9);
					currentSetting.FunctSetting.JoinSetting.VipColor = wpfColor9;
					SaveSetting();
					FillRectangle(NormalJoinPlatformVipRectangle, color8);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.vip.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinTimeColorSelectButton)
				{
					string wpfColor10 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinTimeColor);
					Color color9 = ColorUtils.Convert(wpfColor10);
					currentSetting.FunctSetting.JoinSetting.JoinTimeColor = wpfColor10;
					SaveSetting();
					FillRectangle(NormalJoinTimeRectangle, color9);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.time.color"), tabItemGuid, Type.update);
				}
				else if (sender == NormalJoinIndividualColorSelectButton)
				{
					// In this branch the colour is stored and saved before conversion. If
					// ColorUtils.Convert throws here, the new string stays saved, but the
					// rectangle is not repainted and no notice is sent.
					string wpfColor11 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.JoinIndividualColor);
					currentSetting.FunctSetting.JoinSetting.JoinIndividualColor = wpfColor11;
					SaveSetting();
					Color color10 = ColorUtils.Convert(wpfColor11);
					FillRectangle(NormalJoinIndividualRectangle, color10);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.join_indi.color"), tabItemGuid, Type.update);
				}
				else if (sender == SuperMgrJoinRoleColorSelectButton)
				{
					// Super-manager colour branches follow the same steps, with their own
					// JoinSetting fields, rectangles and "join_super." keys.
					string wpfColor12 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperRoleColor);
					Color color11 = ColorUtils.Convert(wpfColor12);
					currentSetting.FunctSetting.JoinSetting.SuperRoleColor = wpfColor12;
					SaveSetting();
					FillRectangle(SuperMgrJoinRoleRectangle, color11);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.role.color"), tabItemGuid, Type.update);
				}
				else if (sender == SuperMgrJoinNameColorSelectButton)
				{
					string wpfColor13 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperUserColor);
					Color color12 = ColorUtils.Convert(wpfColor13);
					currentSetting.FunctSetting.JoinSetting.SuperUserColor = wpfColor13;
					SaveSetting();
					FillRectangle(SuperMgrJoinNameRectangle, color12);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.user_name.color"), tabItemGuid, Type.update);
				}
				else if (sender == SuperMgrJoinTimeColorSelectButton)
				{
					string wpfColor14 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperJoinTimeColor);
					Color color13 = ColorUtils.Convert(wpfColor14);
					currentSetting.FunctSetting.JoinSetting.SuperJoinTimeColor = wpfColor14;
					SaveSetting();
					FillRectangle(SuperMgrJoinTimeRectangle, color13);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.time.color"), tabItemGuid, Type.update);
				}
				else if (sender == SuperMgrJoinIndividualColorSelectButton)
				{
					// Like the normal individual-colour branch, this stores and saves before
					// converting, so the same partial outcome applies if conversion fails.
					string wpfColor15 = GetWpfColor(currentSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor);
					currentSetting.FunctSetting.JoinSetting.SuperJoinIndividualColor = wpfColor15;
					SaveSetting();
					Color color14 = ColorUtils.Convert(wpfColor15);
					FillRectangle(SuperMgrJoinIndividualRectangle, color14);
					AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.join_super_indi.color"), tabItemGuid, Type.update);
				}
			}
			catch (Exception value)
			{
				Log.Write(value.Message, Log.LogType.Error);
			}
		}

		/// <summary>
		/// Handles the two entry-format boxes the same way as the gift formats: trim, store,
		/// rebuild the preview, save, notify. Senders other than these two boxes are ignored.
		/// </summary>
		private void JoinTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (currentSetting == null)
			{
				return;
			}
			if (sender == NormalJoinShowStyleTextBox)
			{
				// The trimmed text is stored on every keystroke, and each keystroke also triggers
				// a save and a notice.
				currentSetting.FunctSetting.JoinSetting.JoinFormat = NormalJoinShowStyleTextBox.Text.ToString().Trim();
				RefreshNormalJoinFormatDisplay();
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_n.join_format"), tabItemGuid, Type.update);
			}
			else if (sender == SuperMgrJoinShowStyleTextBox)
			{
				// The super-manager format has its own field, preview refresh and key. Editing one
				// format never touches the other.
				currentSetting.FunctSetting.JoinSetting.SuperFormat = SuperMgrJoinShowStyleTextBox.Text.ToString().Trim();
				RefreshSuperMgrJoinFormatDisplay();
				SaveSetting();
				AppBLL.SendUpdateModelJson(Encrypt.TEXT("join_super.join_super_format"), tabItemGuid, Type.update);
			}
		}
	}
}
