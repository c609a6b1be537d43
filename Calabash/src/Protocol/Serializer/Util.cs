/*
 * Helpers for the serializer: deriving a 16-byte key from local machine data, and a right shift
 * that fills with zeros.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Calabash.Protocol.Serializer
{
    internal static class Util
    {
        #region Method
        /// <summary>
        /// 获取Key
        /// </summary>
        /// <returns></returns>
        public static byte[] GetKey()
        {
            string fileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "CalabashTools", "pluginsinfo.ini");
            string info = "";
            if (File.Exists(fileName))
            {
                // If the file is missing, info stays empty and the key comes from the folder path
                // alone.
                using (StreamReader sr = new StreamReader(fileName))
                {
                    Regex reg = new Regex(@"info=[^\r\n]+");

                    string fullText = "";
                    string strLine;
                    strLine = sr.ReadToEnd();
                    // Only the first line starting with "info=" is used; Replace then removes
                    // every "info=" in that match, not just the leading one.
                    fullText += reg.Match(strLine).Value;
                    info = fullText.Replace("info=", "");
                }
            }
            string filePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            var str = info + "{Calabash&" + filePath;
            // Encoding.Default follows the machine's code page, so the same text can produce
            // different keys on differently configured machines.
            byte[] keyByte = System.Text.Encoding.Default.GetBytes(str);

            MD5 md5 = new MD5CryptoServiceProvider();
            // MD5 always yields 16 bytes whatever the input length.
            return md5.ComputeHash(keyByte);
        }

        /// <summary>无符号右移（高位补零）
        /// </summary>
        /// <param name="data">要右移的值</param>
        /// <param name="pos">右移的位数</param>
        public static int RightMove(this int data, int pos)
        {
            //右移位数为零则不需要右移直接返回原值
            if (pos == 0)
            {
                return data;
            }
            // Example with -8 (0xFFFFFFF8) and pos 1: shifting by one gives 0xFFFFFFFC, masking
            // clears the sign bit to 0x7FFFFFFC, and the remaining shift by 0 returns 2147483644.
            int subject = 0x7FFFFFFF;
            data >>= 1;
            data &= subject;
            data >>= pos - 1;
            return data;
        }
        #endregion
    }
}
