/*
 * Builds a test window that places an AdvBar into EmojiPanel when constructed and runs USCAsrTest
 * from its button. addAdv first calls QueryRoomAdv, which fetches text over HTTP GET and stores it
 * in _roomAdvJsonList, returning false on any exception. addAdv then overwrites that field with a
 * fixed JSON list before creating the bar, so the bar is built from the fixed list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Calabash.Tools.Model;
using System.IO.Compression;
using System.Windows.Diagnostics;
using CalabashTools;
using Calabash.Widget;

namespace DanmuPro {
    /// <summary>
    /// Interaction logic for TestWindow.xaml
    /// </summary>
    public partial class TestWindow : Window {
        private String _roomAdvJsonList = "";
        public TestWindow() {
            InitializeComponent();

            addAdv();
        }

        private void TestButton_Click(object sender, RoutedEventArgs e) {
            USCAsrTest test = new USCAsrTest();
            test.Test();
        }



        private bool QueryRoomAdv() {
            try {
                _roomAdvJsonList = QueryRoomAdvControl();
            } catch {
                return false;
            }
            return true;
        }

        private void addAdv() {

            QueryRoomAdv();
            // The list holds one entry with Text, Herf, Weight, Duration, Foreground and
            // Background fields, the shape AdvBar is given here.
            _roomAdvJsonList = "{\"List\":[{\"Text\":\"星河VIP公会系统，更全更细全网土豪数据一键查询。助您掌握土豪一举一动。\",\"Herf\":\"http://gonghui.example/tycoonsh\",\"Weight\":10,\"Duration\":1000,\"Foreground\":\"#FF2793F3\",\"Background\":\"#FFDDEFFF\"}]}";
            AdvBar bar = new AdvBar(_roomAdvJsonList);
            // The negative left margin pulls the bar 15 units left, while the inner padding
            // indents its text by 8.
            bar.Margin = new Thickness(-15, 0, 0, 0);
            bar.textBlock.Padding = new Thickness(8, 0, 0, 0);
            EmojiPanel.Children.Add(bar);
        }

        internal static String QueryRoomAdvControl() {
            var url = String.Format(Encrypt.TEXT("http://update15.example:24571//tycoon//advbar.php?aid=1001"));
            // The second argument, 15000, is handed to HttpGetConnectToServer along with the
            // formatted url.
            var bqResult = Network.HttpGetConnectToServer(string.Format("{0}?aid=1001", url), 15000);
            // A null or empty reply is normalised to an empty string, so callers never receive
            // null.
            if (string.IsNullOrEmpty(bqResult))
                return "";

            return bqResult;
        }


    }
}
