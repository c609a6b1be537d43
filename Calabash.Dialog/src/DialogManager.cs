/*
 * Keeps one process-wide registry of dialogs keyed by string, so a dialog can be built once and
 * fetched again later instead of being recreated. Instance lazily creates the single manager,
 * whose constructor sets up the dictionary; Add stores a dialog under a key and GetDialog returns
 * it or null.
 */
using System;
using System.Collections.Generic;

namespace Calabash.Dialog
{
    /// <summary>
    /// 对话框管理类
    /// 用于管理对话框，对话框将缓存到本地，避免每次重新加载导致性能损失
    /// </summary>
    public class DialogManager
    {
        #region 成员
        #region 字段
        /// <summary>
        /// 对话框集
        /// </summary>
        private IDictionary<string, IDialog> DialogDictionary;

        /// <summary>
        /// 对话框管理核心类实例
        /// </summary>
        private static DialogManager _dialogManage;
        #endregion
        #endregion

        #region 方法
        #region 初始化
        /// <summary>
        /// 实例化对话框管理类(单实例) 
        /// </summary>
        /// <returns></returns>
        public static DialogManager Instance()
        {
            // Created on first use; every later call returns the same object.
            if (_dialogManage == null)
            {
                _dialogManage = new DialogManager();
            }

            return _dialogManage;
        }
        #endregion

        #region 操作对话框
        /// <summary>
        /// 添加对话框
        /// </summary>
        /// <param name="key">对话框主键</param>
        /// <param name="idialog">对话框对象</param>
        public void Add(String key, IDialog idialog)
        {
            if (DialogDictionary == null)
            {
                DialogDictionary = new Dictionary<String, IDialog>();
            }

            //判断键值是否已经存在
            if (DialogDictionary.ContainsKey(key))
            {
                // A duplicate key keeps the existing dialog and silently discards the new one, so
                // the first registration wins. A null key makes the dictionary lookup throw
                // ArgumentNullException.
                return;
            }
            else
            {
                DialogDictionary.Add(key, idialog);
            }
        }

        /// <summary>
        /// 获取对话框
        /// </summary>
        /// <param name="key">对话框主键</param>
        /// <returns>对话框的引用，不存在则返回null</returns>
        public IDialog GetDialog(String key)
        {
            // A missing key yields null rather than an exception, so callers test for null before
            // using the result.
            return IsExsit(key) ? DialogDictionary[key] : null;
        }
        #endregion
        #endregion

        #region 助手
        /// <summary>
        /// 在对话框管理类构造函数中对DialogDictionary进行初始化
        /// </summary>
        private DialogManager()
        {
            //初始化对话框管理实例
            if (DialogDictionary == null)
            {
                DialogDictionary = new Dictionary<String, IDialog>();
            }
        }

        /// <summary>
        /// 是否存在对话框
        /// </summary>
        /// <param name="key">对话框主键</param>
        /// <returns>布尔类型指示引用是否已经存在</returns>
        private bool IsExsit(String key)
        {
            // Checks for a null dictionary before looking up the key.
            return (null != DialogDictionary) && DialogDictionary.ContainsKey(key);
        }
        #endregion
    }
}
