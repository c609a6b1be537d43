namespace DanmuPro.Resources
{
    /// <summary>
    ///   强类型资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DefaultLayoutResource
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DefaultLayoutResource()
        {
        }

        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DanmuPro.Resources.DefaultLayoutResource", typeof(DefaultLayoutResource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   查找类似 {"type":"DesktopListSetting","time":"2019-06-25T18:51:02.7647858+08:00","list":[{"funct":{"song":{"source":"BY-SYSTEM"},"enter":{"disable":false,"hint":false,"notice":false,"memo":false,"landscape":false,"portrait":false},"hotkey":{"hotkey":{"display":"Ctrl+Alt+R","id":2}},"danmu":{"disable":false,"hint":false,"notice":false,"cache":false,"landscape":false,"portrait":false,"formatname":"弹幕","class":"default","format":"[$time$]$userName$: $text$","audiFormat":"[$time$]$userName$: $text$","anchorFormat":"[$time$]$userName$: $text$","managerFormat":"[$time$]$userName$: $text$","superFormat":"[$time$]$userName$: $text$","size":16,"color":"DimGray","font":"Microsoft YaHei UI","source":{"BY-SYSTEM":true}},"gift":{"disable":false,"hint":false,"notice":false,"cache":false,"free":"strict","landscap [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string DefaultDesktopLayoutConfig
        {
            get
            {
                return ResourceManager.GetString("DefaultDesktopLayoutConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 {
        ///  "type": "FullScreenListSetting",
        ///  "time": "2018-08-18T18:33:55.2788067+08:00",
        ///  "list": [
        ///    {
        ///      "funct": {
        ///        "song": {
        ///          "source": "BY-SYSTEM"
        ///        },
        ///        "enter": {
        ///          "disable": false,
        ///          "hint": false,
        ///          "notice": false,
        ///          "memo": false,
        ///          "landscape": false,
        ///          "portrait": false
        ///        },
        ///        "hotkey": {
        ///          "hotkey": {
        ///            "display": "Ctrl+Alt+F",
        ///            "id": -1
        ///          }
        ///        },
        ///        "danmu": {
        ///          "disable": false,
        ///          "hint": false,
        ///          "notice": false,
        ///          "cache": false,
        ///          "landscape": false,
        ///          "portrait": false,
        ///          " [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string DefaultFullScreenLayoutConfig
        {
            get
            {
                return ResourceManager.GetString("DefaultFullScreenLayoutConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 {
        ///  "type": "ObsListSetting",
        ///  "time": "2018-08-18T18:33:55.2788067+08:00",
        ///  "list": [
        ///    {
        ///      "funct": {
        ///        "song": {
        ///          "source": "BY-SYSTEM"
        ///        },
        ///        "enter": {
        ///          "disable": false,
        ///          "hint": false,
        ///          "notice": false,
        ///          "memo": false,
        ///          "landscape": false,
        ///          "portrait": false
        ///        },
        ///        "hotkey": {
        ///          "hotkey": {
        ///            "display": "Ctrl+Alt+O",
        ///            "id": -1
        ///          }
        ///        },
        ///        "danmu": {
        ///          "disable": false,
        ///          "hint": false,
        ///          "notice": false,
        ///          "cache": false,
        ///          "landscape": false,
        ///          "portrait": false,
        ///    [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string DefaultOBSLayoutConfig
        {
            get
            {
                return ResourceManager.GetString("DefaultOBSLayoutConfig", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 {
        ///  "type": "TycoonSetting",
        ///  "time": "2018-08-18T18:33:55.2788067+08:00",
        ///  "tycoon": {
        ///    "song": {
        ///      "source": "BY-SYSTEM"
        ///    },
        ///    "enter": {
        ///      "disable": false,
        ///      "hint": false,
        ///      "notice": false,
        ///      "memo": false,
        ///      "landscape": false,
        ///      "portrait": false
        ///    },
        ///    "hotkey": {
        ///      "hotkey": {
        ///        "display": "Ctrl+Alt+M",
        ///        "id": -1
        ///      }
        ///    },
        ///    "danmu": {
        ///      "disable": false,
        ///      "hint": false,
        ///      "notice": false,
        ///      "cache": false,
        ///      "landscap [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string DefaultTycoonLayoutConfig
        {
            get
            {
                return ResourceManager.GetString("DefaultTycoonLayoutConfig", resourceCulture);
            }
        }
    }
}
