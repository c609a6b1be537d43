/*
 * Fixed catalogue of the program's modules. Each property builds a ModuleBlock with an Id, a Name
 * equal to the property's own name, a display Alias and a ProcessName, and the two lookup methods
 * map a name or a process name back to one of these blocks. Ids are 100, 101 and 110 through 122.
 * Seven blocks (Ids 114–116 and 118–121) have an empty ProcessName, so only the module-name lookup
 * can reach them. Both lookups fall back to the Daemon block instead of returning null. Every
 * member is an instance member, so callers need a ModuleMapping object first.
 */
namespace Calabash.Tools.Model.Protocol
{
    /// <summary>
    /// 模块字典
    /// </summary>
    public class ModuleMapping
    {
        /// <summary>
        /// 升级器
        /// </summary>
        public ModuleBlock UpdateController
        {
            // A new ModuleBlock is built on every read, so a caller that edits the returned block
            // changes only that object and never what later reads return; the same holds for every
            // property below.
            get
            {
                return new ModuleBlock
                {
                    Id = 100,
                    Name = "UpdateController",
                    Alias = "模块中枢",
                    ProcessName = "CalabashServiceUpdate"
                };
            }
        }

        /// <summary>
        /// 守护进程
        /// </summary>
        public ModuleBlock Watch
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 101,
                    Name = "Watch",
                    Alias = "模块守护进程",
                    ProcessName = "CalabashWatchService"
                };
            }
        }

        /// <summary>
        /// 弹幕协议
        /// </summary>
        public ModuleBlock Daemon
        {
            // Daemon (Id 110) is also the fallback result of both lookup methods, so changing its
            // fields here also changes what callers get for unknown names.
            get
            {
                return new ModuleBlock
                {
                    Id = 110,
                    Name = "Daemon",
                    Alias = "弹幕协议模块",
                    ProcessName = "Calabash.Daemon"
                };
            }
        }

        /// <summary>
        /// 全屏弹幕协议
        /// </summary>
        public ModuleBlock GameCapture
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 111,
                    Name = "GameCapture",
                    Alias = "全屏弹幕协议模块",
                    ProcessName = "Calabash.GameCapture"
                };
            }
        }

        /// <summary>
        /// 热键中枢模块
        /// </summary>
        public ModuleBlock Hot
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 112,
                    Name = "Hot",
                    Alias = "热键中枢模块",
                    ProcessName = "Hot"
                };
            }
        }

        /// <summary>
        /// 积分管理
        /// </summary>
        public ModuleBlock AccountFramework
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 113,
                    Name = "AccountFramework",
                    Alias = "积分管理中枢模块",
                    ProcessName = "AccountFramework"
                };
            }
        }

        /// <summary>
        /// First of the blocks with an empty ProcessName. GetModuleBlockByProcessName has no case
        /// for it, so passing "" there yields the Daemon block (Id 110), not this one.
        /// </summary>
        public ModuleBlock CEF47
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 114,
                    Name = "CEF47",
                    Alias = "CEF浏览器模块",
                    ProcessName = ""
                };
            }
        }

        public ModuleBlock BrowserClassic
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 115,
                    Name = "BrowserClassic",
                    Alias = "OBSC浏览器源",
                    ProcessName = ""
                };
            }
        }

        public ModuleBlock BrowserStudio
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 116,
                    Name = "BrowserStudio",
                    Alias = "OBSS浏览器源",
                    ProcessName = ""
                };
            }
        }

        /// <summary>
        /// Id 117 sits between the empty-ProcessName blocks, but its ProcessName equals its Name,
        /// so both lookups return it.
        /// </summary>
        public ModuleBlock ViewMiddleware
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 117,
                    Name = "ViewMiddleware",
                    Alias = "显示控制中间件",
                    ProcessName = "ViewMiddleware"
                };
            }
        }

        /// <summary>
        /// Ids 118 to 121 all leave ProcessName empty, so a process-name lookup never returns them;
        /// look them up by Name instead.
        /// </summary>
        public ModuleBlock PeldaTorHostPlugin
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 118,
                    Name = "PeldaTorHostPlugin",
                    Alias = "显示控制插件-Classic",
                    ProcessName = ""
                };
            }
        }

        public ModuleBlock PeldaTorHostPlugin_Studio
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 119,
                    Name = "PeldaTorHostPlugin_Studio",
                    Alias = "显示控制插件-Studio",
                    ProcessName = ""
                };
            }
        }

        public ModuleBlock PeldaTorHostEnvir_Classic
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 120,
                    Name = "PeldaTorHostEnvir_Classic",
                    Alias = "PeldaTorHost的OBS_Classic环境",
                    ProcessName = ""
                };
            }
        }

        public ModuleBlock PeldaTorHostEnvir_Studio
        {
            get
            {
                return new ModuleBlock
                {
                    Id = 121,
                    Name = "PeldaTorHostEnvir_Studio",
                    Alias = "PeldaTorHost的OBS_Studio环境",
                    ProcessName = ""
                };
            }
        }

        public ModuleBlock PluginStarter
        {
            get
            {
                // PluginStarter (Id 122) is the last case in both switches. Adding a block means
                // adding a property here and a case to each switch that should reach it.
                return new ModuleBlock
                {
                    Id = 122,
                    Name = "PluginStarter",
                    Alias = "插件启动器",
                    ProcessName = "PluginStarter"
                };
            }
        }

        /// <summary>
        /// Exact, case-sensitive match of moduleName against the fifteen Name values; each case
        /// reads its property, so the result is always a fresh block. Example: "Watch" returns Id
        /// 101, while "watch", an empty string or null fall to the default branch.
        /// </summary>
        public ModuleBlock GetModuleBlockByModuleName(string moduleName)
        {
            ModuleBlock moduleBlock = null;
            switch (moduleName)
            {
                case "UpdateController":
                    moduleBlock = this.UpdateController;
                    break;
                case "Watch":
                    moduleBlock = this.Watch;
                    break;
                case "Daemon":
                    moduleBlock = this.Daemon;
                    break;
                case "GameCapture":
                    moduleBlock = this.GameCapture;
                    break;
                case "Hot":
                    moduleBlock = this.Hot;
                    break;
                case "AccountFramework":
                    moduleBlock = this.AccountFramework;
                    break;
                case "CEF47":
                    moduleBlock = this.CEF47;
                    break;
                case "BrowserClassic":
                    moduleBlock = this.BrowserClassic;
                    break;
                case "BrowserStudio":
                    moduleBlock = this.BrowserStudio;
                    break;
                case "ViewMiddleware":
                    moduleBlock = this.ViewMiddleware;
                    break;
                case "PeldaTorHostPlugin":
                    moduleBlock = this.PeldaTorHostPlugin;
                    break;
                case "PeldaTorHostPlugin_Studio":
                    moduleBlock = this.PeldaTorHostPlugin_Studio;
                    break;
                case "PeldaTorHostEnvir_Classic":
                    moduleBlock = this.PeldaTorHostEnvir_Classic;
                    break;
                case "PeldaTorHostEnvir_Studio":
                    moduleBlock = this.PeldaTorHostEnvir_Studio;
                    break;
                case "PluginStarter":
                    moduleBlock = this.PluginStarter;
                    break;
                // Unknown names are not reported. The method returns the Daemon block (Id 110), so
                // it never returns null, and a caller cannot tell a miss from a real "Daemon"
                // request.
                default:
                    moduleBlock = this.Daemon;
                    break;
            }
            return moduleBlock;
        }

        /// <summary>
        /// Reverse lookup by process name, again exact and case-sensitive, with only eight cases,
        /// one for each block whose ProcessName is non-empty. Example: "CalabashWatchService"
        /// returns Id 101, while "Watch" is not a process name here and yields Daemon.
        /// </summary>
        public ModuleBlock GetModuleBlockByProcessName(string processName)
        {
            ModuleBlock moduleBlock = null;
            switch (processName)
            {
                case "CalabashServiceUpdate":
                    moduleBlock = this.UpdateController;
                    break;
                case "CalabashWatchService":
                    moduleBlock = this.Watch;
                    break;
                case "Calabash.Daemon":
                    moduleBlock = this.Daemon;
                    break;
                case "Calabash.GameCapture":
                    moduleBlock = this.GameCapture;
                    break;
                // "Hot" is both the Name and the ProcessName of Id 112, so it resolves to the same
                // block in either lookup; the same is true of "AccountFramework", "ViewMiddleware"
                // and "PluginStarter".
                case "Hot":
                    moduleBlock = this.Hot;
                    break;
                case "AccountFramework":
                    moduleBlock = this.AccountFramework;
                    break;
                case "ViewMiddleware":
                    moduleBlock = this.ViewMiddleware;
                    break;
                case "PluginStarter":
                    moduleBlock = this.PluginStarter;
                    break;
                // As in the name lookup, misses and null both end here and return the Daemon
                // block.
                default:
                    moduleBlock = this.Daemon;
                    break;
            }
            return moduleBlock;
        }
    }
}
