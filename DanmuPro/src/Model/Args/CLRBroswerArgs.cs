/*
 * Fixed native layout: a 4-byte Sign, then Width and Height as 32-bit ints, then a 128-byte URL,
 * with both arrays embedded inline when marshaled.
 */
using System.Runtime.InteropServices;

namespace DanmuPro.Model.Args
{
    struct CLRBroswerArgs
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] Sign;

        [MarshalAs(UnmanagedType.I4)]
        public int Width;

        [MarshalAs(UnmanagedType.I4)]
        public int Height;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public byte[] URL;
    }
}
