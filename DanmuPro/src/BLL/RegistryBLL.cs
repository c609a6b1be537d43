/*
 * Reads, writes, deletes and probes keys under a caller-supplied registry root through
 * Microsoft.Win32.RegistryKey. Each method opens the subkey path itself, so calls need no set
 * order. Reads turn a missing key or value into an empty string.
 */
using Microsoft.Win32;

namespace DanmuPro.BLL
{
    class RegistryBLL
    {
        /// <summary>
        /// 获取注册表对应键名的值
        /// </summary>
        /// <param name="root">根键</param>
        /// <param name="subkey">子键路径</param>
        /// <param name="name">值名称</param>
        /// <returns>注册表对应键名的值</returns>
        internal string GetRegistryData(RegistryKey root, string subkey, string name)
        {
            string registData;
            // The key is opened writable, so even a read needs write access to it. A missing path
            // returns null and the method yields an empty string.
            RegistryKey myKey = root.OpenSubKey(subkey, true);
            if (myKey != null)
            {
                object value = myKey.GetValue(name);
                // The value is converted with ToString. A string value comes back as-is, a DWORD
                // comes back as its decimal text, and a multi-string comes back as the array's
                // type name.
                registData = value != null ? value.ToString() : "";
            }
            else
            {
                registData = "";
            }
            return registData;
        }

        /// <summary>
        /// 把键值对写进注册表
        /// </summary>
        /// <param name="root">根键</param>
        /// <param name="subkey">子键路径</param>
        /// <param name="name">值名称</param>
        /// <param name="value">值，以字符串</param>
        internal void SetRegistryData(RegistryKey root, string subkey, string name, string value)
        {
            // CreateSubKey opens the key if it is present and otherwise creates it along with any
            // missing intermediate keys, so the write does not need the path to exist beforehand.
            RegistryKey myKey = root.CreateSubKey(subkey);
            myKey.SetValue(name, value);
        }

        /// <summary>
        /// 删除注册表中的某个键
        /// </summary>
        /// <param name="root">根键</param>
        /// <param name="subkey">需要删除的父目录</param>
        /// <param name="name">需要删除的子目录名</param>
        internal void DeleteRegist(RegistryKey root, string subkey, string name)
        {
            // The subkey path must already exist: for a missing path OpenSubKey returns null and
            // GetSubKeyNames then throws.
            RegistryKey myKey = root.OpenSubKey(subkey, true);
            string[] mySubKeyNames = myKey.GetSubKeyNames();
            foreach (string str in mySubKeyNames)
            {
                // The comparison is ordinal and case-sensitive, so a child whose stored name
                // differs only in case is left in place. DeleteSubKeyTree removes the matching
                // child together with all of its descendants.
                if (str == name)
                {
                    myKey.DeleteSubKeyTree(name);
                }
            }

        }

        /// <summary>
        /// 看注册表对应的键名是否存在
        /// </summary>
        /// <param name="root">根键</param>
        /// <param name="subkey">父目录</param>
        /// <param name="name">子目录</param>
        /// <returns>true为存在，false为不存在</returns>
        internal bool IsRegistryExist(RegistryKey root, string subkey, string name)
        {
            // Checks for a child key called name, not a value. A missing parent path counts as not
            // existing, and the match is case-sensitive as in DeleteRegist.
            bool ifExit = false;
            RegistryKey myKey = root.OpenSubKey(subkey, true);
            if (myKey == null)
            {
                return ifExit;
            }
            string[] mySubKeyNames = myKey.GetSubKeyNames();
            foreach (string str in mySubKeyNames)
            {
                if (str == name)
                {
                    ifExit = true;
                    return ifExit;
                }
            }
            return ifExit;
        }
    }
}
