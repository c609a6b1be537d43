/*
 * One active-time choice: an int key and a checked flag. GetActiveTimes keeps only the keys of
 * checked entries.
 */
using CalabashIni;
using CalabashTools;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Windows.Controls;
using static DanmuPro.DialogTycoonCard;
using static DanmuPro.DialogTycoonInfo;

namespace DanmuPro.Model
{
  public  class TycoonDialogActiveModel
    {
        public int ActiveTimeKey { get; set; }
        public bool isChecked { get; set; }
    }
}
