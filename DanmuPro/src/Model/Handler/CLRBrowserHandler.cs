/*
 * Keeps one handler that owns a 40960-byte shared memory mapping and writes browser-plugin
 * parameters into it. Callers get it through Instance, store parameters with Args, then call
 * RefreshCLRBrowser, which serializes them to 140 bytes and passes them to ShareBLL.SendBytes with
 * the update event name. TriggerEvent raises that event without writing anything.
 */
using CalabashShare;
using CalabashTools;
using DanmuPro.Conf;
using DanmuPro.Excep;
using DanmuPro.Model.Args;
using System.Text;

namespace DanmuPro.Model.Handler
{
    internal class CLRBrowserHandler
    {

        /// <summary>
        /// Created in the private constructor with 40960 bytes; every write and event signal uses
        /// this mapping.
        /// </summary>
        private ShareMemory _CLRBrowserMemory;

        /// <summary>
        /// 用于刷新插件的参数
        /// </summary>
        private CLRBroswerArgs? _args;

        /// <summary>
        /// 使用单例模式
        /// </summary>
        internal static CLRBrowserHandler _instance;

        private CLRBrowserHandler()
        {
            if (_CLRBrowserMemory == null)
            {
                _CLRBrowserMemory = ShareBLL.GenerateShareMemory(CLRBrowserConfig.MEM_MAP_READWRITE,40960);

            }
        }


        /// <summary>
        /// 单例模式
        /// </summary>
        /// <returns></returns>
        internal static CLRBrowserHandler Instance()
        {
            // The first call builds the instance, and later calls return that same object.
            if(_instance == null)
            {
                _instance = new CLRBrowserHandler();
            }
            return _instance;
        }
        /// <summary>
        ///  形成链式调用
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        internal CLRBrowserHandler Args(CLRBroswerArgs args)
        {
            _args = args;
            // Returns the stored instance so calls can chain, e.g.
            // Instance().Args(a).RefreshCLRBrowser().
            return _instance;
        }

        /// <summary>
        /// 刷新OBS插件参数
        /// </summary>
        internal void RefreshCLRBrowser()
        {
            // Without a prior Args call there is nothing to serialize, so this throws rather than
            // writing.
            if(_args == null)
            {
                throw new NullArgsException(Encrypt.TEXT("未设置浏览器必需的参数"));
            }
            Write(_args);
        }

        /// <summary>
        /// 往共享内存中写入参数
        /// </summary>
        /// <param name="args"></param>
        private void Write(CLRBroswerArgs? args)
        {
            // Serializes the parameters into a 140-byte buffer.
            byte[] bytes = StructBLL.StructToBytes(args, 140);
            ShareBLL.SendBytes(_CLRBrowserMemory, bytes, CLRBrowserConfig.OBS_BROWSER_PLUGIN_UPDATED_EVENT);
        }

        /// <summary>
        /// 触发OBS刷新浏览器事件
        /// </summary>
        internal void TriggerEvent()
        {
            // Signals the update event on the same mapping without writing new bytes.
            ShareBLL.TriggerUpdateEvent(_CLRBrowserMemory, CLRBrowserConfig.OBS_BROWSER_PLUGIN_UPDATED_EVENT);
        }

        /// <summary>
        /// Builds a zero-filled 128-byte UTF-8 buffer: a 10-byte URL fills indices 0–9 and leaves
        /// the rest 0, while a longer one is cut at 128 bytes, possibly mid-character.
        /// </summary>
        private byte[] GetURL(string url)
        {
            byte[] des = Encoding.UTF8.GetBytes(url);
            //创建一个数组,长度128
            byte[] bytes = new byte[128];
            //以url的长度为基准往bytes数组里复制元素
            for (int i = 0; i < bytes.Length; i++)
            {
                if(i >= des.Length)
                {
                    break;
                }
                bytes[i] = des[i];
            }
            return bytes;
        }
    }
}
