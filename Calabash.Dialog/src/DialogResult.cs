namespace Calabash.Dialog
{
    /// <summary>
    /// 对话框结果。确认按钮回报 OK；调用方也以 Ok、Yes 读取同一个确认结果。
    /// </summary>
    public enum DialogResult
    {
        OK,
        Cancel,
        /// <summary>
        /// Ok and Yes share OK's value, so any of the three matches the confirm button.
        /// </summary>
        Ok = OK,
        Yes = OK
    }

    /// <summary>
    /// 退出对话框结果
    /// </summary>
    public enum DialogExitResult
    {
        Minimize,
        Exit
    }

    public delegate void RegularHandler();

    /// <summary>
    /// 进度变化，percent 为 0~100
    /// </summary>
    public delegate void ProgressChangedHandler(object sender, double percent);
}
