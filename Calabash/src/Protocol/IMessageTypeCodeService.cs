using System.Collections.Generic;

namespace Calabash.Protocol
{
    /// <summary>
    /// Lists the wire type codes of one protocol's messages; MessageTypeHelper creates every
    /// implementer it finds in the loaded assemblies.
    /// </summary>
    public interface IMessageTypeCodeService
    {
        /// <summary>
        /// Codes must not clash, since ToMessage picks a type from the code alone.
        /// </summary>
        IEnumerable<MessageTypeMapItem> Items { get; }
    }
}
