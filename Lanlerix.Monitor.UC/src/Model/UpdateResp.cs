/*
 * Top-level update reply: an integer code plus its UpdateContent payload.
 */
using Calabash.Serializer;

namespace Lanlerix.Monitor.UC.Model
{
    class UpdateResp : JsonSerialize
    {
        public int Code { get; set; }
        public UpdateContent Content { get; set; }
    }
}
