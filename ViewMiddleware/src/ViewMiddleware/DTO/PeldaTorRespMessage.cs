/*
 * Base class for responses, joining Calabash's RespMessage with IPeldaTorRespMessage.
 */
using Calabash.Protocol;

namespace ViewMiddleware.DTO
{
    public class PeldaTorRespMessage : RespMessage, IPeldaTorRespMessage
    {
    }
}
