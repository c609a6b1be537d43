/*
 * Request message carrying a physical path to remove from static file serving.
 */
namespace ViewMiddleware.DTO
{
    public class UnRegistStaticFileServiceReq : PeldaTorReqMessage
    {
        public string physicalPath;
    }
}
