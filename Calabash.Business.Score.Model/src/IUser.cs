namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// Fans implements this contract. Anchor identity ignores Id.
    /// </summary>
    public interface IUser
    {
        /// <summary>
        /// 用户id
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// 用户昵称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 用户图标
        /// </summary>
        string Icon { get; set; }
    }
}
