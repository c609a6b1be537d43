/*
 * Request message carrying a physical path for changing the movie path.
 */
namespace ViewMiddleware.DTO
{
    public class ChangeMoviePathReq : PeldaTorReqMessage
    {
        public string physicalPath;
    }
}
