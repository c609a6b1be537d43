// Stands in for CalabashTools.Check and Check2 of the maker's CalabashTools library: usage reports to the maker's statistics host,
// which is not part of this program: a plain stand-in that keeps the machine's guid and writes each report to the log.
using System;
using System.IO;

namespace CalabashTools
{
    public class Check2
    {
        public enum Type
        {
            GET,
            Room,
            ServiceStarted
        }

        private static string GuidPath
        {
            get { return Path.Combine(DirectoryBLL.ApplicationDataDirectory, "Calabash", "guid"); }
        }

        /// <summary>This machine's id: made once, then read from [app data]\Calabash\guid.</summary>
        public string getGuid()
        {
            string guid = FileIO.ReadFromFile(GuidPath).Trim();
            if (guid.Length == 0)
            {
                guid = Guid.NewGuid().ToString("N").ToUpper();
                FileIO.Write2FileNoBom(GuidPath, guid);
            }
            return guid;
        }

        public void start(int platformId, Type type, int version = 0, string roomName = "", string arg1 = "", string arg2 = "", string arg3 = "")
        {
            Log.Write(string.Format("check {0} platform={1} version={2} room={3}", type, platformId, version, roomName), Log.LogType.INFO);
        }

        public void ChangeRoom(int platformId, string roomName)
        {
            Log.Write(string.Format("check room changed platform={0} room={1}", platformId, roomName), Log.LogType.INFO);
        }
    }

    public class Check : Check2
    {
    }
}
