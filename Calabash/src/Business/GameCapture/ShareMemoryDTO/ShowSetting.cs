/*
 * Serializes the OBS and full-screen flags into an 8-byte record, each flag padded to a 4-byte
 * field.
 */
using System.Collections.Generic;

namespace Calabash.Business.GameCapture.ShareMemoryDTO
{
    /// <summary>
    /// 展示配置
    /// </summary>
    class ShowSetting : IMemorySerializer<ShowSetting>
    {
        internal bool IsShowInOBS { get; set; }
        internal bool IsShowInFullScreen { get; set; }
        public int GetSize()
        {
            return 8;
        }
        public byte[] Serialize()
        {

            List<byte> result = new List<byte>();
            // Each one-byte bool from BitConverter lands in byte 0 of a zeroed 4-byte array, so
            // byte 0 holds 1 or 0 and bytes 1 to 3 stay zero.
            byte[] isshowinobs = new byte[4];
            System.BitConverter.GetBytes(IsShowInOBS).CopyTo(isshowinobs, 0);
            result.AddRange(isshowinobs);
            byte[] isshowinfullscreen = new byte[4];
            System.BitConverter.GetBytes(IsShowInFullScreen).CopyTo(isshowinfullscreen, 0);
            result.AddRange(isshowinfullscreen);
            return result.ToArray();
        }
    }
}
