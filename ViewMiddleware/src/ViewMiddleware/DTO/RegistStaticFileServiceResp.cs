/*
 * Response giving the request URL for a physical path and whether registration succeeded.
 */
namespace ViewMiddleware.DTO
{
    public class RegistStaticFileServiceResp : PeldaTorRespMessage
    {
        public string requestUrl;
        public string physicalPath;
        public bool succes;
    }
}
