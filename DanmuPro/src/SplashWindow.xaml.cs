/*
 * A startup window that loads settings, starts a background server check, a service and an agent,
 * and then hosts a local WebSocket server. The server echoes every incoming message to all
 * connected clients. Buttons open MainWindow, rebuild the desktop list, load a JSON file, and
 * broadcast it. allSockets is shared between Fleck callbacks and UI handlers; all access goes
 * through a lock, and broadcasts use a snapshot copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using CalabashIni;
using Calabash.Tools.Model.Protocol;
using DanmuPro.Conf;
using DanmuPro.Model;
using DanmuPro.UserControls;
using Fleck;
using CalabashTools;

namespace DanmuPro {
/// <summary>
/// SplashWindow.xaml 的交互逻辑
/// </summary>
public partial class SplashWindow
{
	/// <summary>
	/// Holds a line count and a width value.
	/// </summary>
	public class TestList
	{
		public int lines { get; set; }

		public double width { get; set; }

		public TestList(int lines, double width)
		{
			this.lines = lines;
			this.width = width;
		}
	}

	/// <summary>
	/// Holds a count together with a list of TestList entries.
	/// </summary>
	public class TestModel
	{
		public int count { get; set; }

		public List<TestList> list = new List<TestList>();
	}

	private Settings _settings;

	/// <summary>
	/// Changed from Fleck callbacks and read from UI handlers; access is locked on the list itself.
	/// </summary>
	private List<IWebSocketConnection> allSockets = new List<IWebSocketConnection>();

	/// <summary>
	/// Binds only to the loopback address on port 55555, so only local clients can connect.
	/// </summary>
	private WebSocketServer server = new WebSocketServer("ws://127.0.0.1:55555");

	/// <summary>
	/// Stays empty until Button_Click_3 loads a .json file; while it is empty, Button_Click_2 sends
	/// nothing.
	/// </summary>
	private string testJson = string.Empty;

	public SplashWindow()
	{
		InitializeComponent();
		// _settings is loaded first; Button_Click later reads the platform id and room name from
		// it.
		InitSettings();
		CheckToServerAsync();
		StartupServiceAsync();
		StartupAgentAsync();
		TestDanmuSubMenu.OnClick += delegate
		{
			TestDanmuSubMenu.Selected = true;
		};
		TestDanmuSubMenu.OnRemove += delegate
		{
			TestDanmuSubMenu.Selected = false;
		};
		StartFleck();
	}

	private void InitSettings()
	{
		_settings = Settings.ReloadSettings(DanmuConfig.INI_PATH);
	}

	private void CheckToServerAsync()
	{
		// The check runs on a worker thread. No RunWorkerCompleted handler is attached, so its
		// outcome, including any exception, is not observed here.
		BackgroundWorker backgroundWorker = new BackgroundWorker();
		backgroundWorker.DoWork += delegate
		{
			Check check = new Check();
			check.start(0, CalabashTools.Check.Type.GET, 1, "RoomName", "", "", "");
		};
		backgroundWorker.RunWorkerAsync();
	}

	private void StartupServiceAsync()
	{
		// Start is called directly on the constructing thread.
		ServiceStartup serviceStartup = new ServiceStartup();
		serviceStartup.Start();
	}

	private void StartupAgentAsync()
	{
		CalabashTools.Agent.AgentBLL.StartAgent("0", 1, "OBSDanmu", "RoomName", VersionConfig.VERSION_NAME);
	}

	private void Button_Click(object sender, RoutedEventArgs e)
	{
		if (sender is Button)
		{
			Button button = sender as Button;
			Console.WriteLine(button.Name);
		}
		// Opens MainWindow for the platform id and room name stored in the settings, then closes
		// this window.
		MainWindow mainWindow = new MainWindow(new UniqueRoom(_settings.FindPlatformId(), _settings.FindRoomName()));
		mainWindow.Show();
		Close();
	}

	private void Button_Click_1(object sender, RoutedEventArgs e)
	{
		// Rebuilds the desktop list from the INI file, reloads the settings, saves the list as
		// JSON, then reads it back and deserializes it again.
		DesktopSettingModel desktopSettingModel = new DesktopSettingModel(new IniFile(DanmuConfig.INI_PATH));
		desktopSettingModel.InitSettings();
		if (desktopSettingModel != null)
		{
			_settings = Settings.ReloadSettings(DanmuConfig.INI_PATH);
			_settings.SaveDesktopList(desktopSettingModel.desktopListSetting.ToJson());
			string json = _settings.FindDesktopList();
			SerializeJson<DesktopSettingModel.ItemDesktopListSetting>.Instance(json);
		}
	}

	private void StartFleck()
	{
		FleckLog.Level = LogLevel.Debug;
		// The callback runs for each new connection and attaches that socket's handlers.
		server.Start(delegate(IWebSocketConnection socket)
		{
			socket.OnOpen = delegate
			{
				Console.WriteLine("Open!");
				lock (allSockets)
				{
					// Sockets are added only on open, so broadcasts reach only connections whose
					// handshake has finished.
					allSockets.Add(socket);
				}
			};
			socket.OnClose = delegate
			{
				Console.WriteLine("Close!");
				lock (allSockets)
				{
					allSockets.Remove(socket);
				}
			};
			socket.OnMessage = delegate(string message)
			{
				Console.WriteLine(message);
				// Every open client, the sender included, receives the message; for example, "hi"
				// with three clients connected sends "Echo: hi" to all three. A snapshot is used
				// so open and close callbacks can change the list during the loop.
				GetSocketsSnapshot().ForEach(delegate(IWebSocketConnection s)
				{
					s.Send("Echo: " + message);
				});
			};
		});
	}

	private List<IWebSocketConnection> GetSocketsSnapshot()
	{
		lock (allSockets)
		{
			// Copies the list under the lock so callers can iterate without holding it.
			return new List<IWebSocketConnection>(allSockets);
		}
	}

	private void Button_Click_2(object sender, RoutedEventArgs e)
	{
		if (!string.IsNullOrEmpty(testJson))
		{
			foreach (IWebSocketConnection allSocket in GetSocketsSnapshot())
			{
				allSocket.Send(testJson);
			}
		}
	}

	private void Button_Click_3(object sender, RoutedEventArgs e)
	{
		string[] openFileDialogReturnFileFullName = FileIO.GetOpenFileDialogReturnFileFullName(false);
		// A null result sends nothing further; otherwise only the first returned path is used.
		if (openFileDialogReturnFileFullName != null)
		{
			string filePath = openFileDialogReturnFileFullName[0];
			// The check is case-sensitive; for other files, testJson keeps its previous value.
			if (filePath.EndsWith(".json"))
			{
				testJson = FileIO.ReadFromFile(filePath, false);
			}
		}
	}
}
}
