using CalabashTools;
using CalabashTools.Login;
using DanmuPro.BLL;
using DanmuPro.Log;
using DanmuPro.Market;
using DanmuPro.Market.Cache;
using DanmuPro.Market.Local;
using DanmuPro.Model.Storage;
using DanmuPro.UserControls;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DanmuPro
{
	public class OBSTemplateSelectWindow : Window, IComponentConnector
	{
		internal OBSTemplateSelectWindow(string templeteId, Settings settings)
		{
			this._selectedId = templeteId;
			this._settings = settings;
			this._typeFullName = base.GetType().FullName;
			this.InitializeComponent();
			this.ShieldingAlt();
		}

		internal LoginProxy LoginProxy { get; set; }

		internal LocalTemplate LocalTemplate { get; set; }

		internal UserChosen UserChosen { get; set; }

		private void RefreshEmptyView()
		{
			this.TemplateStackPanel.Visibility = Visibility.Collapsed;
			this.NoTemplateWrapPanel.Visibility = Visibility.Visible;
		}

		private bool ExistTemplateByUser()
		{
			if (this.LocalTemplate == null || this.LocalTemplate.Templates == null || 0 >= this.LocalTemplate.Templates.Count || this.LoginProxy.LoginUserInfo == null)
			{
				return false;
			}
			foreach (KeyValuePair<string, LocalTemplate.TemplateInfo> keyValuePair in this.LocalTemplate.Templates)
			{
				if (keyValuePair.Value.permissions.limit.Equals("public") && !keyValuePair.Value.permissions.blacklist.Contains(this.LoginProxy.LoginUserInfo.UserId))
				{
					return true;
				}
				if (keyValuePair.Value.permissions.limit.Equals("private") && keyValuePair.Value.permissions.owner.Equals(this.LoginProxy.LoginUserInfo.UserId))
				{
					return true;
				}
				if (keyValuePair.Value.permissions.limit.Equals("protected") && keyValuePair.Value.permissions.allows.Contains(this.LoginProxy.LoginUserInfo.UserId))
				{
					return true;
				}
			}
			return false;
		}

		private void OnLocalTemplateChosen(object sender, string mid)
		{
			if (0 >= this.TemplateListPanel.Children.Count)
			{
				return;
			}
			if (!(sender is LocalMarketBlock))
			{
				return;
			}
			LocalMarketBlock localMarketBlock = sender as LocalMarketBlock;
			if (localMarketBlock.SelectTextBlock.Text.Equals("取消"))
			{
				this.UnchosenLocalTemplate(localMarketBlock);
				return;
			}
			if (localMarketBlock.SelectTextBlock.Text.Equals("选择"))
			{
				this.ChosenLocalTemplate(localMarketBlock);
			}
		}

		private void OnLocalTemplateRemove(object sender, string mid)
		{
			if (null == this.TemplateListPanel || 0 >= this.TemplateListPanel.Children.Count)
			{
				if (this._settings != null)
				{
					Logger.Instance().LogMarketWarning(string.Format("未发现本地模板", Array.Empty<object>()), "OBSTemplateSelectWindow", MethodInfo.GetCurrentMethod().Name);
				}
				return;
			}
			this.RefreshTemplateListPanel(sender);
			this._waittingForDelTemplate.Add(mid);
		}

		private void RefreshTemplateListPanel(object sender)
		{
			this.TemplateListPanel.Children.Remove(sender as LocalMarketBlock);
			if (0 >= this.TemplateListPanel.Children.Count)
			{
				this.RefreshEmptyView();
			}
		}

		private void RemoveTemplateCache(string mid)
		{
			this.LocalTemplate.RemoveTemplateFromUser(this.LoginProxy.LoginUserInfo.UserId, mid);
			this.ModifyUserChosenCache(mid);
			this.ModifySelectedIdByRemove(mid);
		}

		private void ModifyUserChosenCache(string mid)
		{
			if (this.UserChosen.ChosenMap.ContainsKey(this.LoginProxy.LoginUserInfo.UserId) && this.UserChosen.ChosenMap[this.LoginProxy.LoginUserInfo.UserId].Equals(mid))
			{
				this.UserChosen.ChosenMap[this.LoginProxy.LoginUserInfo.UserId] = "None";
				this.UserChosen.Localize();
			}
		}

		private void ModifySelectedIdByRemove(string mid)
		{
			this._selectedId = (this._selectedId.Equals(mid) ? "None" : this._selectedId);
		}

		private void ChosenLocalTemplate(LocalMarketBlock block)
		{
			this.ChosenLocalTemplate(block, true);
		}

		private void UnchosenLocalTemplate(LocalMarketBlock block)
		{
			this.ChosenLocalTemplate(block, false);
		}

		private void ChosenLocalTemplate(LocalMarketBlock block, bool chosen)
		{
			foreach (object child in this.TemplateListPanel.Children)
			{
				(child as LocalMarketBlock).ChosenBorder.Visibility = Visibility.Hidden;
				(child as LocalMarketBlock).SelectTextBlock.Text = "选择";
			}
			block.ChosenBorder.Visibility = (chosen ? Visibility.Visible : Visibility.Hidden);
			block.SelectTextBlock.Text = (chosen ? "取消" : "选择");
			this._selectedId = (chosen ? block.Tag.ToString() : "None");
		}

		private ISet<string> GetTemplatesByUser()
		{
			ISet<string> set = new HashSet<string>();
			if (this.LoginProxy.LoginUserInfo == null)
			{
				return set;
			}
			foreach (KeyValuePair<string, LocalTemplate.TemplateInfo> keyValuePair in this.LocalTemplate.Templates)
			{
				if (keyValuePair.Value.permissions.limit.Equals("public") && !keyValuePair.Value.permissions.blacklist.Contains(this.LoginProxy.LoginUserInfo.UserId))
				{
					set.Add(keyValuePair.Key);
				}
				if (keyValuePair.Value.permissions.limit.Equals("private") && keyValuePair.Value.permissions.owner.Equals(this.LoginProxy.LoginUserInfo.UserId))
				{
					set.Add(keyValuePair.Key);
				}
				if (keyValuePair.Value.permissions.limit.Equals("protected") && keyValuePair.Value.permissions.allows.Contains(this.LoginProxy.LoginUserInfo.UserId))
				{
					set.Add(keyValuePair.Key);
				}
			}
			return set;
		}

		private static void LoadTemplateLabels(TemplateConfigBuiltin tcb, LocalMarketBlock block)
		{
			foreach (string labelName in tcb.labels.Split(new char[]
			{
				',',
				'，'
			}))
			{
				TextBlock textBlock = new TextBlock
				{
					TextWrapping = TextWrapping.Wrap,
					Foreground = Brushes.White,
					Text = labelName,
					FontSize = (double)12F,
					FontWeight = FontWeights.Normal,
					Margin = new Thickness(5.0, 0.0, 5.0, 0.0),
					VerticalAlignment = VerticalAlignment.Center,
					HorizontalAlignment = HorizontalAlignment.Center
				};
				Border border = new Border
				{
					BorderBrush = Brushes.White,
					BorderThickness = new Thickness(1.0),
					Margin = new Thickness(0.0, 0.0, 5.0, 0.0)
				};
				border.Child = textBlock;
				block.LabelPanel.Children.Add(border);
			}
		}

		private void OnWindow_Loaded(object sender, RoutedEventArgs e)
		{
			if (!this.ExistTemplateByUser())
			{
				this.RefreshEmptyView();
				return;
			}
			ISet<string> templatesByUser = this.GetTemplatesByUser();
			string templateIdByUser = this.UserChosen.GetTemplateIdByUser(this.LoginProxy.LoginUserInfo.UserId);
			this._selectedId = templateIdByUser;
			this.TemplateListPanel.Children.Clear();
			foreach (string text in templatesByUser)
			{
				if (this.LocalTemplate.Templates.ContainsKey(text))
				{
					TemplateConfigBuiltin templateConfigBuiltinByMid = this.GetTemplateConfigBuiltinByMid(text);
					if (templateConfigBuiltinByMid != null)
					{
						LocalMarketBlock localMarketBlock = new LocalMarketBlock(new TemplateChosenHandler(this.OnLocalTemplateChosen), new TemplateRemoveHandler(this.OnLocalTemplateRemove))
						{
							Margin = new Thickness(0.0, 0.0, 10.0, 10.0),
							Height = 102.0,
							Width = 166.0,
							Tag = text
						};
						localMarketBlock.TemplateNameTextBlock.Text = templateConfigBuiltinByMid.name;
						OBSTemplateSelectWindow.LoadTemplateLabels(templateConfigBuiltinByMid, localMarketBlock);
						localMarketBlock.TemplateThumImage.Source = new BitmapImage(new Uri(templateConfigBuiltinByMid.thum_url, UriKind.Absolute));
						localMarketBlock.ChosenBorder.Visibility = (templateIdByUser.Equals(text) ? Visibility.Visible : Visibility.Hidden);
						localMarketBlock.SelectTextBlock.Text = (templateIdByUser.Equals(text) ? "取消" : "选择");
						this.TemplateListPanel.Children.Add(localMarketBlock);
					}
				}
			}
		}

		private TemplateConfigBuiltin GetTemplateConfigBuiltinByMid(string mid)
		{
			string configPath = Path.Combine(AppBLL.GetTempleteSavePath(), mid, "config.json");
			if (!FileIO.ExistFile(configPath))
			{
				return null;
			}
			return SerializeJson<TemplateConfigBuiltin>.Instance(FileIO.ReadFromFile(configPath, false));
		}

		private void WindowCloseButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.OnCancelButtonClick != null)
			{
				this.OnCancelButtonClick();
			}
			base.Close();
		}

		private void ConfirmButton_Click(object sender, RoutedEventArgs e)
		{
			foreach (string mid in this._waittingForDelTemplate)
			{
				this.RemoveTemplateCache(mid);
			}
			if (this.OnTemplateChosen != null)
			{
				this.OnTemplateChosen(this, this._selectedId);
			}
			base.Close();
		}

		private void TopGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.ActivateDragMove();
		}

		internal event TemplateChosenHandler OnTemplateChosen;

		internal event OBSTemplateSelectWindow.WindowCloseButtonClick OnCancelButtonClick;

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			Application.LoadComponent(this, new Uri("/DanmuPro;component/obstemplateselectwindow.xaml", UriKind.Relative));
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				((OBSTemplateSelectWindow)target).Loaded += this.OnWindow_Loaded;
				return;
			case 2:
				this.TopGrid = (Grid)target;
				this.TopGrid.MouseLeftButtonDown += this.TopGrid_MouseLeftButtonDown;
				return;
			case 3:
				this.WindowCloseButton = (Button)target;
				this.WindowCloseButton.Click += this.WindowCloseButton_Click;
				return;
			case 4:
				this.TitleTextBlock = (TextBlock)target;
				return;
			case 5:
				this.TemplateStackPanel = (StackPanel)target;
				return;
			case 6:
				this.TemplateListPanel = (WrapPanel)target;
				return;
			case 7:
				this.NoTemplateWrapPanel = (WrapPanel)target;
				return;
			case 8:
				this.FootBorder = (Border)target;
				return;
			case 9:
				this.ConfirmButton = (Button)target;
				this.ConfirmButton.Click += this.ConfirmButton_Click;
				return;
			default:
				this._contentLoaded = true;
				return;
			}
		}

		private Settings _settings;

		private string _typeFullName = "OBSTemplateSelectWindow";

		private ImageCacheStorage imageCache = ImageCacheStorage.Instance();

		private string _selectedId = "";

		private ISet<string> _waittingForDelTemplate = new HashSet<string>();

		internal Grid TopGrid;

		internal Button WindowCloseButton;

		internal TextBlock TitleTextBlock;

		internal StackPanel TemplateStackPanel;

		internal WrapPanel TemplateListPanel;

		internal WrapPanel NoTemplateWrapPanel;

		internal Border FootBorder;

		internal Button ConfirmButton;

		private bool _contentLoaded;

		internal delegate void WindowCloseButtonClick();
	}

	public class PositionSizeWindow : Window, IComponentConnector
	{
		internal PositionSizeWindow()
		{
			this.InitializeComponent();
			this.ShieldingAlt();
		}

		internal event PositionSizeWindow.ConfirmButtonClick OnConfirmButtonClick;

		internal event PositionSizeWindow.CancelButtonClick OnCancelButtonClick;

		internal PositionSizeWindow ReLeft(double left)
		{
			this._point.X = left;
			this.Left = this._point.X;
			this.RefreshLeftTextBox();
			return this;
		}

		internal PositionSizeWindow ReTop(double top)
		{
			this._point.Y = top;
			this.Top = this._point.Y;
			this.RefreshTopTextBox();
			return this;
		}

		internal PositionSizeWindow ReLocation(Point point)
		{
			this._point = point;
			this.Left = this._point.X;
			this.Top = this._point.Y;
			this.RefreshPositionTextBox();
			return this;
		}

		private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			this.ActivateDragMove();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			base.Topmost = true;
			this.RefreshPositionTextBox();
		}

		private void ConfirmButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.OnConfirmButtonClick != null)
			{
				this.OnConfirmButtonClick(this._point);
			}
			base.Close();
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			if (this.OnCancelButtonClick != null)
			{
				this.OnCancelButtonClick();
			}
			base.Close();
		}

		private void Window_LocationChanged(object sender, EventArgs e)
		{
			this._point.X = ((Window)sender).Left;
			this._point.Y = ((Window)sender).Top;
			this.RefreshPositionTextBox();
		}

		private void RefreshPositionTextBox()
		{
			this.RefreshLeftTextBox();
			this.RefreshTopTextBox();
		}

		private void RefreshLeftTextBox()
		{
			this.LeftTextBox.Text = this._point.X.ToString();
		}

		private void RefreshTopTextBox()
		{
			this.TopTextBox.Text = this._point.Y.ToString();
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent()
		{
			if (this._contentLoaded)
			{
				return;
			}
			this._contentLoaded = true;
			Application.LoadComponent(this, new Uri("/DanmuPro;component/positionsizewindow.xaml", UriKind.Relative));
		}

		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		void IComponentConnector.Connect(int connectionId, object target)
		{
			switch (connectionId)
			{
			case 1:
				this.Window = (PositionSizeWindow)target;
				this.Window.MouseLeftButtonDown += this.Window_MouseLeftButtonDown;
				this.Window.Loaded += this.Window_Loaded;
				this.Window.LocationChanged += this.Window_LocationChanged;
				return;
			case 2:
				this.LeftTextBox = (TextBox)target;
				return;
			case 3:
				this.TopTextBox = (TextBox)target;
				return;
			case 4:
				this.ConfirmButton = (Button)target;
				this.ConfirmButton.Click += this.ConfirmButton_Click;
				return;
			case 5:
				this.CancelButton = (Button)target;
				this.CancelButton.Click += this.CancelButton_Click;
				return;
			default:
				this._contentLoaded = true;
				return;
			}
		}

		private Point _point;

		internal PositionSizeWindow Window;

		internal TextBox LeftTextBox;

		internal TextBox TopTextBox;

		internal Button ConfirmButton;

		internal Button CancelButton;

		private bool _contentLoaded;

		internal delegate void ConfirmButtonClick(Point point);

		internal delegate void CancelButtonClick();
	}
}
