namespace Calabash.Tools.Model.WMsg
{
    /// <summary>
    /// Each service has its own block of a hundred. Start uses the block's base and close uses the
    /// next value, so no two codes collide.
    /// </summary>
    public class UpdateServiceMessage
    {
        /// <summary>
        /// 0x0400 (1024) is where Win32 private message codes begin, and lower values are system
        /// messages.
        /// </summary>
        public const int WM_USER = 0x0400;
        #region 服务(处理器后端)
        /// <summary>
        /// 依次启动所有服务
        /// </summary>
        public const int STARTUP_HOTKEY = WM_USER + 100 + 24;// 1124
        /// <summary>
        /// 依次关闭所有服务
        /// </summary>
        public const int CLOSE_HOTKEY = WM_USER + 101 + 24;// 1125

        /// <summary>
        /// 启动守护进程(Daemonhost)，如果没有安装，则安装并启动
        /// </summary>
        public const int STARTUP_DAEMONHOST = WM_USER + 200 + 24;// 1224
        /// <summary>
        /// 关闭守护进程(Daemonhost)
        /// </summary>
        public const int CLOSE_DAEMONHOST = WM_USER + 201 + 24;// 1225

        /// <summary>
        /// 启动游戏录制服务
        /// </summary>
        public const int STARTUP_GAMECAPTURE = WM_USER + 300 + 24;// 1324
        /// <summary>
        /// 关闭游戏录制服务
        /// </summary>
        public const int CLOSE_GAMECAPTURE = WM_USER + 301 + 24;// 1325

        /// <summary>
        /// 启动账号控件服务
        /// </summary>
        public const int STARTUP_ACCOUNTFRAMEWORK = WM_USER + 400 + 24;// 1424
        /// <summary>
        /// 关闭账号控件服务
        /// </summary>
        public const int CLOSE_ACCOUNTFRAMEWORK = WM_USER + 401 + 24;// 1425

        #endregion
    }
}
