namespace Calabash.Protocol
{
    /// <summary>
    /// 请求消息（积分服务的请求都实现它）
    /// </summary>
    public interface IReqMessage : IMessage
    {
    }

    /// <summary>
    /// 响应消息（积分服务的响应都实现它）
    /// </summary>
    public interface IRespMessage : IMessage
    {
    }
}
