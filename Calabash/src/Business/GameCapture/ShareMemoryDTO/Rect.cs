/*
 * Serializes a rectangle into 16 bytes: left, top, right and bottom as 4-byte integers in that
 * order and in the machine's byte order.
 */
using System.Collections.Generic;

namespace Calabash.Business.GameCapture.ShareMemoryDTO
{
    /// <summary>
    /// 弹幕框
    /// </summary>
    class Rect : IMemorySerializer<Rect>
    {
        internal int Left { get; set; }
        internal int Top { get; set; }
        internal int Right { get; set; }
        internal int Bottom { get; set; }
        public int GetSize()
        {
            // Four 4-byte integers; this must match Serialize's output length, because RectSetting
            // adds it into its own size.
            return 16;
        }
        public byte[] Serialize()
        {
            List<byte> result = new List<byte>();
            result.AddRange(System.BitConverter.GetBytes(Left));
            result.AddRange(System.BitConverter.GetBytes(Top));
            result.AddRange(System.BitConverter.GetBytes(Right));
            result.AddRange(System.BitConverter.GetBytes(Bottom));
            return result.ToArray();
        }
    }
}
