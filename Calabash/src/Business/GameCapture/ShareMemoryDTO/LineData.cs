/*
 * Serializes one danmu line into a fixed 124-byte record: a 4-byte font color followed by 120
 * bytes of UTF-16 text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calabash.Business.GameCapture.ShareMemoryDTO
{
    /// <summary>
    /// 每行弹幕
    /// </summary>
    class LineData : IMemorySerializer<LineData>
    {
        internal int FontColor { get; set; }
        [SerializeMemoryAttr(60)]
        internal string Txt { get; set; }

        public int GetSize()
        {
            return 124;
        }
        public byte[] Serialize()
        {
            List<byte> result = new List<byte>();
            result.AddRange(System.BitConverter.GetBytes(FontColor));
            // 120 bytes are 60 UTF-16 characters, matching SerializeMemoryAttr(60); longer text is
            // cut, and shorter or empty text leaves zero bytes.
            byte[] textBytes = new byte[120];
            if (!string.IsNullOrEmpty(Txt))
            {
                Encoding.Unicode.GetBytes(Txt).Take(120).ToArray().CopyTo(textBytes, 0);
            }
            // Zeroing the last character keeps a terminating null, so at most 59 characters are
            // written.
            textBytes[118] = 0;
            textBytes[119] = 0;
            result.AddRange(textBytes);
            return result.ToArray();
        }
    }
}
