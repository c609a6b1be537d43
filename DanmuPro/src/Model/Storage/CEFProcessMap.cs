/*
 * Keeps one shared list of browser subprocess records, each pairing a process id with a path, and
 * ends those processes through SysCtrl.TaskkillByPid. Instance() builds the list on first use and
 * returns the same object afterwards. Add registers ids, the Kill overloads pick records by id or
 * by path, and Clear drops records without ending any process.
 */
using CalabashTools;

using System.Collections.Generic;

namespace DanmuPro.Model.Storage
{
    class CEFProcessMap
    {
        internal static readonly string CEF_PROCESS_NAME = Encrypt.TEXT("CefSharp.BrowserSubprocess");

        private static CEFProcessMap _instance;

        private IList<CEFProcess> ProcessList { get; set; }

        private CEFProcessMap()
        {
            if (this.ProcessList == null)
            {
                this.ProcessList = new List<CEFProcess>();
            }
        }

        internal static CEFProcessMap Instance()
        {
            if (null == CEFProcessMap._instance)
            {
                CEFProcessMap._instance = new CEFProcessMap();
            }
            return CEFProcessMap._instance;
        }

        internal void Kill(int pid)
        {
            // Walks backward so RemoveAt does not shift an unvisited entry into the current index.
            // Every record with the id is removed and killed, though Add keeps ids unique.
            for (int i = ProcessList.Count - 1; i >= 0; i--)
            {
                if (ProcessList[i].PID.Equals(pid))
                {
                    ProcessList.RemoveAt(i);
                    SysCtrl.TaskkillByPid(pid);
                }
            }
        }

        internal void Kill(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            foreach (CEFProcess cefProcess in ProcessList)
            {
                // Matching records are killed but stay in the list, so a later Kill(pid) for the
                // same id runs taskkill again.
                if (cefProcess.Path.Equals(path))
                {
                    SysCtrl.TaskkillByPid(cefProcess.PID);
                }
            }
        }

        internal void Add(int pid, string path)
        {
            // A repeated id is ignored, so the path stored first for that id is kept.
            foreach(CEFProcess process in ProcessList)
            {
                if(process.PID == pid)
                {
                    return;
                }
            }

            CEFProcess cef = new CEFProcess(DanmuPro.Model.Storage.CEFProcessMap.CEF_PROCESS_NAME);
            cef.PID = pid;
            cef.Path = path;
            ProcessList.Add(cef);
        }

        internal void Clear()
        {
            ProcessList.Clear();
        }

        class CEFProcess
        {
            private string ProcessName { get; set; }

            internal int PID { get; set; }

            internal string Path { get; set; }

            internal CEFProcess(string name)
            {
                ProcessName = name;
            }
        }
    }
}
