/*
 * Heartbeat response with no fields, sent back by TcpClientConnection.ReceiveHeartBeatReq.
 */
namespace ViewMiddleware.DTO
{
    public class PeldaTorHeartBeatResp : PeldaTorRespMessage
    {
    }
}
