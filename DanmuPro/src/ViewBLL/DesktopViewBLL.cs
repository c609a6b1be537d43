/*
 * Static helpers over MainWindow's static settings and desktoplistModel. They read the desktop
 * list from the settings' JSON, add or remove entries and save the whole list back after each
 * change, look up a Guid, and parse a colour string. If either static is null, the list helpers do
 * nothing or return false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using DanmuPro.Model;
using DanmuPro.UserControls;
using CalabashTools;

namespace DanmuPro.ViewBLL {
internal class DesktopViewBLL {
	/// <summary>
	/// Returns a new empty model when settings is null or the stored list is an empty string;
	/// otherwise it returns the deserialized stored list.
	/// </summary>
	internal static DesktopSettingModel.ItemDesktopListSetting GetDesktopListModel()
	{
		DesktopSettingModel.ItemDesktopListSetting itemDesktopListSetting = new DesktopSettingModel.ItemDesktopListSetting();
		if (MainWindow.settings != null && MainWindow.settings.FindDesktopList() != "")
		{
			itemDesktopListSetting = SerializeJson<DesktopSettingModel.ItemDesktopListSetting>.Instance(MainWindow.settings.FindDesktopList());
		}
		return itemDesktopListSetting;
	}

	/// <summary>
	/// Appends without checking for duplicates, so adding the same name twice gives two entries;
	/// the whole list is saved after each change.
	/// </summary>
	internal static void AddDesktopListItem(string tabitemname)
	{
		if (MainWindow.settings != null && MainWindow.desktoplistModel != null)
		{
			DesktopSettingModel.ItemDesktopListSetting.ShowItem showItem = new DesktopSettingModel.ItemDesktopListSetting.ShowItem(tabitemname);
			MainWindow.desktoplistModel.list.Add(showItem);
			MainWindow.settings.SaveDesktopList(MainWindow.desktoplistModel.ToJson());
		}
	}

	internal static void RemoveDesktopListItem(string tabitemname)
	{
		if (MainWindow.settings != null && MainWindow.desktoplistModel != null)
		{
			for (int i = 0; i < MainWindow.desktoplistModel.list.Count; i++)
			{
				// Matches on Name.ToString() and saves the list after each removal.
				if (tabitemname == MainWindow.desktoplistModel.list[i].Name.ToString())
				{
					DesktopSettingModel.ItemDesktopListSetting.ShowItem item = MainWindow.desktoplistModel.list[i];
					MainWindow.desktoplistModel.list.Remove(item);
					MainWindow.settings.SaveDesktopList(MainWindow.desktoplistModel.ToJson());
				}
			}
		}
	}

	/// <summary>
	/// Returns true at the first entry whose Guid matches; returns false for an empty list, no
	/// match, or null statics.
	/// </summary>
	internal static bool IsExistGuid(string guid)
	{
		bool result = false;
		if (MainWindow.settings != null && MainWindow.desktoplistModel != null)
		{
			for (int i = 0; i < MainWindow.desktoplistModel.list.Count; i++)
			{
				if (guid == MainWindow.desktoplistModel.list[i].Guid)
				{
					result = true;
					break;
				}
				else
				{
					result = false;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Expects decimal "A,R,G,B", e.g. "255,0,128,255" gives A=255, R=0, G=128, B=255. Any other
	/// part count returns the default colour with all channels 0; Convert.ToByte throws on
	/// non-numeric or out-of-range parts.
	/// </summary>
	internal static Color StringTransformToColor(string rgb)
	{
		Color result = default(Color);
		string[] array = rgb.Split(',');
		if (array.Length == 4)
		{
			result.A = Convert.ToByte(array[0]);
			result.R = Convert.ToByte(array[1]);
			result.G = Convert.ToByte(array[2]);
			result.B = Convert.ToByte(array[3]);
		}
		return result;
	}
}
}
