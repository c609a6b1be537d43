/*
 * Serializes a header of Flag and Count, two 4-byte fields, followed by each RectSetting record in
 * list order; the list starts empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Business.GameCapture.ShareMemoryDTO
{
    class RectSettingCollection : IMemorySerializer<RectSettingCollection>
    {
        internal uint Flag { get; set; }
        internal int Count { get; set; }

        internal List<RectSetting> SettingList { get; set; }
        public byte[] Serialize()
        {
            List<byte> result = new List<byte>();
            result.AddRange(System.BitConverter.GetBytes(Flag));
            // Count is written as given and is not taken from SettingList, so callers have to keep
            // it in step with the list.
            result.AddRange(System.BitConverter.GetBytes(Count));
            if (SettingList == null)
            {
                SettingList = new List<RectSetting>();
            }
            foreach (RectSetting item in SettingList)
            {
                result.AddRange(item.Serialize());
            }
            return result.ToArray();
        }

        public int GetSize()
        {
            // An 8-byte header plus each record; e.g. two settings of 132 bytes give 8 + 264 =
            // 272.
            var size = 2 * 4;
            foreach (RectSetting item in SettingList)
            {
                size += item.GetSize();
            }
            return size;
        }

        public RectSettingCollection()
        {
            SettingList = new List<RectSetting>();
        }
    }
}
