/*
 * Response message reporting a movie path and whether the change succeeded.
 */
namespace ViewMiddleware.DTO
{
    public class ChangeMoviePathResp : PeldaTorRespMessage
    {
        public string path;
        public bool succes;
    }
}
