// Stand-in for the maker's Calabash.Protocol.Daemon (not shipped): the bases and markers of the
// messages DanmuPro sends to the Daemon (the comment feed, a host) and gets back from it.
namespace Calabash.Protocol.Daemon
{
    public interface IDaemonReqMessage : IMessage
    {
    }

    public interface IDaemonRespMessage : IMessage
    {
    }

    public class DaemonReqMessage : ReqMessage, IDaemonReqMessage
    {
    }

    public class DaemonRespMessage : RespMessage, IDaemonRespMessage
    {
    }
}
