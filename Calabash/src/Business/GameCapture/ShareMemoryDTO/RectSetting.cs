/*
 * Serializes one block's full setting record by concatenating its rectangle, background, font and
 * show records, then the line count and line offset as 4-byte integers. Its size is the sum of
 * those parts.
 */
using System.Collections.Generic;

namespace Calabash.Business.GameCapture.ShareMemoryDTO
{

    class RectSetting : IMemorySerializer<RectSetting>
    {
        internal Rect Rect { get; set; }
        internal BackgroundSetting BgSetting { get; set; }
        internal FontSetting FontSetting { get; set; }
        internal ShowSetting ShowSetting { get; set; }
        internal int Lines { get; set; }
        internal int LineOffset { get; set; }

        public int GetSize()
        {
            // With the parts shown, this is 16 + 12 + 88 + 8 + 4 + 4 = 132 bytes; all four parts
            // must be set, or this and Serialize throw.
            return Rect.GetSize() + BgSetting.GetSize() + FontSetting.GetSize() + ShowSetting.GetSize() + 4 + 4;
        }
        public byte[] Serialize()
        {
            List<byte> result = new List<byte>();

            result.AddRange(Rect.Serialize());
            result.AddRange(BgSetting.Serialize());
            result.AddRange(FontSetting.Serialize());
            result.AddRange(ShowSetting.Serialize());
            result.AddRange(System.BitConverter.GetBytes(Lines));
            result.AddRange(System.BitConverter.GetBytes(LineOffset));

            return result.ToArray();
        }
    }
}
