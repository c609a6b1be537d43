/*
 * Request message carrying a physical path to register for static file serving.
 */
using Calabash.Protocol;

namespace ViewMiddleware.DTO
{
    public class RegistStaticFileServiceReq : PeldaTorReqMessage
    {
        public string physicalPath;
    }
}
