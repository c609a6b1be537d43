/*
 * Response message carrying the web client subscriber that was removed.
 */
using ViewMiddleware.DTO;

namespace ViewMiddleware.DTO
{
    public class DeleteSubscriberResp : PeldaTorRespMessage
    {
        public WebClient subscriber;
    }
}
