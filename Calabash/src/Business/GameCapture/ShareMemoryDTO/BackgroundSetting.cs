/*
 * Serializes background settings into a 12-byte record of the show flag, an offset and a color,
 * each a 4-byte field in the machine's byte order.
 */
using System.Collections.Generic;

namespace Calabash.Business.GameCapture.ShareMemoryDTO
{
    /// <summary>
    /// 背景配置
    /// </summary>
    class BackgroundSetting : IMemorySerializer<BackgroundSetting>
    {

        internal bool IsShowBackground { get; set; }
        internal int BackgroundLocationOffset { get; set; }
        internal int BackgroundColor { get; set; }
        
        public int GetSize()
        {
            return 12;
        }
        public byte[] Serialize()
        {
            List<byte> result = new List<byte>();
            // BitConverter gives a bool as one byte (1 or 0); copying it into a zeroed 4-byte
            // array pads it to the width GetSize counts on.
            byte[] isshow = new byte[4];
            System.BitConverter.GetBytes(IsShowBackground).CopyTo(isshow, 0);
            result.AddRange(isshow);
            result.AddRange(System.BitConverter.GetBytes(BackgroundLocationOffset));
            result.AddRange(System.BitConverter.GetBytes(BackgroundColor));
            return result.ToArray();
        }
    }
}
