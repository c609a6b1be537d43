namespace Calabash.Tools.Model.Trigger
{
    /// <summary>
    /// 触发器
    /// </summary>
    public interface ITrigger
    {
    }
}
