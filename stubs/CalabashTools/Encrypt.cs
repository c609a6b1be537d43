// Stands in for CalabashTools.Encrypt, MD5 and ByteUtils of the maker's CalabashTools library.
using System;
using System.IO;
using System.Text;

namespace CalabashTools
{
    public static class Encrypt
    {
        /// <summary>Wraps text that is already plain in the source: returns it as given.</summary>
        public static string TEXT(this string text)
        {
            return text;
        }
    }

    public static class MD5
    {
        /// <summary>MD5 of the UTF-8 bytes of text, as upper-case hex.</summary>
        public static string MD5String(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return Hex(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")), "X2");
        }

        /// <summary>MD5 of a file's bytes, as lower-case hex; "" when the file cannot be read.</summary>
        public static string Md5File2(string path)
        {
            try
            {
                using (var md5 = System.Security.Cryptography.MD5.Create())
                using (var stream = File.OpenRead(path))
                    return Hex(md5.ComputeHash(stream), "x2");
            }
            catch (Exception)
            {
                return "";
            }
        }

        private static string Hex(byte[] hash, string format)
        {
            var sb = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash) sb.Append(b.ToString(format));
            return sb.ToString();
        }
    }

    public static class ByteUtils
    {
        public static byte[] IntToBytes(int value)
        {
            return BitConverter.GetBytes(value);
        }
    }
}
