namespace Calabash.Tools.Model.Serialize
{
    /// <summary>
    /// 序列化
    /// </summary>
    public interface ISerialize
    {
        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        string Serialize();
        
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="text"></param>
        void Deserialize(string text);
    }
}
