/*
 * Response reporting a physical path and whether its removal succeeded.
 */
namespace ViewMiddleware.DTO
{
    public class UnRegistStaticFileServiceResp : PeldaTorRespMessage
    {
        public string physicalPath;
        public bool succes;
    }
}
