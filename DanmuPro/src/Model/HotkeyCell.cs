/*
 * A hotkey entry: display text plus a set of ints, in which repeats collapse. ToJson turns the
 * entry into JSON through SerializeJson.
 */
using CalabashTools;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DanmuPro.Model
{
    internal class HotkeyCell
    {
        private ISet<int> _keyList = new HashSet<int>();

        public string Display { get; set; }
        public ISet<int> KeyList { get => _keyList; set => _keyList = value; }

        public string ToJson()
        {
            return SerializeJson<HotkeyCell>.ConvertJson(this);
        }
    }
}
