/*
 * Response message carrying the web client subscriber that was added.
 */
using ViewMiddleware.DTO;

namespace ViewMiddleware.DTO
{
    public class AddSubscriberResp : PeldaTorRespMessage
    {
        public WebClient subscriber;
    }
}
