/*
 * Exposes an enumerable collection of MessageTypeMapItem entries through Items.
 */
using System.Collections.Generic;

namespace DanmuPro.Encryption
{

    interface IMessageTypeCodeService
    {

        IEnumerable<MessageTypeMapItem> Items { get; }
    }
}
