/*
 * Base message that joins Calabash's Message with the IPeldaTorMessage interface.
 */
using Calabash.Protocol;

namespace ViewMiddleware.DTO
{
    public class PeldaTorMessage : Message, IPeldaTorMessage
    {

    }
}
