// Stands in for CalabashTools.BitmapBLL, PixelsBLL and StructBLL of the maker's CalabashTools library: struct bytes and
// pixel/device-independent-pixel conversion (screen DPI read through gdi32 on Windows, 96 elsewhere).
using System;
using System.Runtime.InteropServices;

namespace CalabashTools
{
    public static class BitmapBLL
    {
        private static double? _dpi;

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int index);

        /// <summary>Horizontal screen DPI (96 = 100 %).</summary>
        public static double Dpi
        {
            get
            {
                if (_dpi == null)
                {
                    _dpi = 96.0;
                    if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    {
                        try
                        {
                            IntPtr hdc = GetDC(IntPtr.Zero);
                            _dpi = GetDeviceCaps(hdc, 88 /* LOGPIXELSX */);
                            ReleaseDC(IntPtr.Zero, hdc);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                return _dpi.Value;
            }
        }

        public static double ConvertPixelsToDIPixels(double pixels)
        {
            return pixels * 96.0 / Dpi;
        }

        public static double ConvertDIPixelsToPixels(double diPixels)
        {
            return diPixels * Dpi / 96.0;
        }

        /// <summary>The bytes of a struct as it lies in unmanaged memory.</summary>
        public static byte[] StructToBytes(object structure)
        {
            return StructBLL.StructToBytes(structure, Marshal.SizeOf(structure));
        }
    }

    public static class PixelsBLL
    {
        public static double ConvertPixelsToDIPixels(double pixels)
        {
            return BitmapBLL.ConvertPixelsToDIPixels(pixels);
        }
    }

    public static class StructBLL
    {
        /// <summary>The first size bytes of a struct as it lies in unmanaged memory (zero-filled past its end).</summary>
        public static byte[] StructToBytes(object structure, int size)
        {
            int structSize = Marshal.SizeOf(structure);
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(size, structSize));
            try
            {
                var bytes = new byte[size];
                Marshal.StructureToPtr(structure, buffer, false);
                Marshal.Copy(buffer, bytes, 0, Math.Min(size, structSize));
                return bytes;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
