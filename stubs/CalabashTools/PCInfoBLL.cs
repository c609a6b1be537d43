// Stands in for CalabashTools.PCInfoBLL of the maker's CalabashTools library: OS and PE-file bitness.
using System;
using System.IO;

namespace CalabashTools
{
    public static partial class PCInfoBLL
    {
        public static bool Is64BitOperatingSystem()
        {
            return Environment.Is64BitOperatingSystem;
        }

        /// <summary>Whether the PE file (exe/dll) at path is 64-bit: true for x64/IA64, false for x86, null when it cannot be read.</summary>
        public static bool? UnmanagedDllIs64Bit(string path)
        {
            try
            {
                using (var reader = new BinaryReader(File.OpenRead(path)))
                {
                    reader.BaseStream.Seek(0x3C, SeekOrigin.Begin);
                    reader.BaseStream.Seek(reader.ReadInt32() + 4, SeekOrigin.Begin);
                    switch (reader.ReadUInt16())
                    {
                        case 0x8664:
                        case 0x0200:
                            return true;
                        case 0x014C:
                            return false;
                        default:
                            return null;
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
