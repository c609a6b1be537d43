namespace Calabash.Protocol
{
    /// <summary>
    /// Marker of everything sent over the transport.
    /// </summary>
    public interface IMessage
    {
    }

    /// <summary>
    /// Markers of the common-range messages (codes 1001-1005).
    /// </summary>
    public interface ICommonMessage : IMessage
    {
    }

    /// <summary>
    /// Marks common-range requests; ICommonRespMessage marks the replies.
    /// </summary>
    public interface ICommonReqMessage : ICommonMessage
    {
    }

    public interface ICommonRespMessage : ICommonMessage
    {
    }
}
