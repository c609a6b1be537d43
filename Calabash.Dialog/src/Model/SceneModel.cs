namespace Calabash.Dialog.Model
{
    /// <summary>
    /// 场景模式：无场景页卡、单场景、多场景。DanmuPro 以 Non 传入无场景模式。
    /// </summary>
    public enum SceneModel
    {
        None,
        Single,
        Multiple,
        /// <summary>
        /// Non is an alias with the same value as None, so the two compare equal.
        /// </summary>
        Non = None
    }
}
