using System;
using System.Runtime.InteropServices;

namespace Calabash.ASR.Common
{
    /// <summary>
    /// Helpers shared by the speech services: native string pointers and the 44-byte WAV header
    /// put in front of synthesised PCM data (16 kHz, 16 bit, mono).
    /// </summary>
    public class SpeechBLL
    {
        /// <summary>
        /// WAV file header, 44 bytes in this field order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct WAVE_Header
        {
            /// <summary>
            /// Pack = 1 leaves no padding, so the fields add up to exactly 44 bytes: 5 × 4, then 2
            /// + 2, 4 + 4, 2 + 2, and 4 + 4.
            /// </summary>
            public int RIFF_ID;
            /// <summary>
            /// Counts every byte after RIFF_ID and File_Size, so it is 8 less than the whole file.
            /// </summary>
            public int File_Size;
            public int RIFF_Type;
            public int FMT_ID;
            public int FMT_Size;
            public short FMT_Tag;
            public ushort FMT_Channel;
            public int FMT_SamplesPerSec;
            public int AvgBytesPerSec;
            public ushort BlockAlign;
            public ushort BitsPerSample;
            public int DATA_ID;
            public int DATA_Size;
        }

        /// <summary>
        /// Reads the ANSI string a native call returned; a zero pointer gives null.
        /// </summary>
        public static string Ptr2Str(IntPtr p)
        {
            if (p == IntPtr.Zero)
                return null;
            return Marshal.PtrToStringAnsi(p);
        }

        /// <summary>
        /// Header for data_len bytes of sample data.
        /// </summary>
        public static WAVE_Header getWave_Header(int data_len)
        {
            WAVE_Header wav_Header = new WAVE_Header();
            // The marshaller writes ints in machine byte order; on little-endian hosts each tag
            // lands as the four letters noted beside it.
            wav_Header.RIFF_ID = 0x46464952;        // "RIFF"
            // 44 - 8 = 36 header bytes follow this field, so 1000 data bytes give 1036.
            wav_Header.File_Size = data_len + 36;
            wav_Header.RIFF_Type = 0x45564157;      // "WAVE"
            wav_Header.FMT_ID = 0x20746D66;         // "fmt "
            // Length of the fmt block from FMT_Tag through BitsPerSample: 2 + 2 + 4 + 4 + 2 + 2 =
            // 16.
            wav_Header.FMT_Size = 16;
            wav_Header.FMT_Tag = 0x0001;            // PCM
            wav_Header.FMT_Channel = 1;
            wav_Header.FMT_SamplesPerSec = 16000;
            // 16000 samples × 2 bytes × 1 channel = 32000.
            wav_Header.AvgBytesPerSec = 32000;
            // Bytes per sample frame: 1 channel × 16 bits / 8 = 2.
            wav_Header.BlockAlign = 2;
            wav_Header.BitsPerSample = 16;
            wav_Header.DATA_ID = 0x61746164;        // "data"
            wav_Header.DATA_Size = data_len;
            return wav_Header;
        }

        /// <summary>
        /// Copies a struct to its bytes in memory layout.
        /// </summary>
        public static byte[] StructToBytes(object structure)
        {
            // For a WAVE_Header this is 44.
            int size = Marshal.SizeOf(structure);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // false because the new buffer holds no earlier structure to destroy.
                Marshal.StructureToPtr(structure, buffer, false);
                byte[] bytes = new byte[size];
                Marshal.Copy(buffer, bytes, 0, size);
                return bytes;
            }
            finally
            {
                // Freed in finally, so the native buffer is released even when marshalling or
                // copying throws.
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
