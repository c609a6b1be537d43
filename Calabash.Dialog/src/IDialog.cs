namespace Calabash.Dialog
{
    /// <summary>
    /// 对话框接口：DialogFactory 生产、DialogManager 缓存的对话框
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Only a setter is declared, so callers cannot read the skin back.
        /// </summary>
        Skin Skin { set; }

        void Show();
    }
}
