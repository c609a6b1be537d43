/*
 * Serializes font settings into a fixed 88-byte record. The record holds height, width, weight and
 * mip levels as 4-byte integers, italic as a 4-byte flag, four single bytes, then the face name as
 * 64 bytes of UTF-16 text. The order of steps in Serialize is the record layout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Calabash.Business.GameCapture.ShareMemoryDTO
{
    /// <summary>
    /// 字体设置
    /// </summary>
    class FontSetting : IMemorySerializer<FontSetting>
    {
        internal int Height { get; set; }
        internal uint Width { get; set; }
        internal uint Weight { get; set; }
        internal uint MipLevels { get; set; }
        internal bool Italic { get; set; }
        internal byte CharSet { get; set; }
        internal byte OutputPrecision { get; set; }
        internal byte Quality { get; set; }
        internal byte PitchAndFamily { get; set; }
        [SerializeMemoryAttr(32)]
        internal string FaceName { get; set; }
        public int GetSize()
        {
            // 16 bytes of integers + 4 for italic + 4 single bytes + 64 name bytes = 88.
            return 88;
        }
        public byte[] Serialize()
        {
            List<byte> result = new List<byte>();

            result.AddRange(System.BitConverter.GetBytes(Height));
            result.AddRange(System.BitConverter.GetBytes(Width));
            result.AddRange(System.BitConverter.GetBytes(Weight));
            result.AddRange(System.BitConverter.GetBytes(MipLevels));

            // The one-byte bool sits in byte 0 and the other three bytes stay zero.
            byte[] italic = new byte[4];
            System.BitConverter.GetBytes(Italic).CopyTo(italic, 0);
            result.AddRange(italic);
            result.Add(CharSet);
            result.Add(OutputPrecision);
            result.Add(Quality);
            result.Add(PitchAndFamily);

            // 64 bytes hold 32 UTF-16 characters, the size SerializeMemoryAttr(32) records; longer
            // names are cut, and short or empty ones leave zero bytes.
            byte[] fontname = new byte[64];
            if (!string.IsNullOrEmpty(FaceName))
            {
                Encoding.Unicode.GetBytes(FaceName).Take(64).ToArray().CopyTo(fontname, 0);
            }
            // The last two bytes are always zeroed, so at most 31 characters survive and the name
            // ends in a null character; a 40-character name keeps its first 31.
            fontname[62] = 0;
            fontname[63] = 0;

            result.AddRange(fontname);

            return result.ToArray();
        }
    }
}
