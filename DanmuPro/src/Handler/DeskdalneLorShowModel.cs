/*
 * Pairs one desktop list setting with its own window, created from the setting's Guid, and the
 * pending items for that window; lastSetInfo holds the millisecond stamp of the last info refresh.
 */
using System.Collections.Generic;
using static DanmuPro.Model.DesktopSettingModel.ItemDesktopListSetting;

namespace DanmuPro.Handler
{
	public class DeskdalneLorShowModel
	{
		public ShowItem desktopSetting;

		public List<Distribute.ShowItem> needShowList;

		public DanmuListWindow danmuListWindow;

		public long lastSetInfo = 0L;

		public DeskdalneLorShowModel(ShowItem desktopSetting, MainWindow mainWindow)
		{
			this.desktopSetting = desktopSetting;
			needShowList = new List<Distribute.ShowItem>();
			danmuListWindow = new DanmuListWindow(desktopSetting.Guid, mainWindow);
		}
	}
}
