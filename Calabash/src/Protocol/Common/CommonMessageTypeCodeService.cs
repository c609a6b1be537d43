/*
 * Registers wire codes 1001 to 1005 for the common messages. MessageTypeHelper finds this class by
 * reflection and merges its Items with those of other services, so these codes must not clash with
 * theirs.
 */
using System.Collections.Generic;

namespace Calabash.Protocol.Common
{
    class CommonMessageTypeCodeService : IMessageTypeCodeService
    {
        static List<MessageTypeMapItem> list = new List<MessageTypeMapItem>()
        {
            new MessageTypeMapItem( 1001,typeof(WelcomeResp)),
            new MessageTypeMapItem( 1002,typeof(AuthReq)),
            new MessageTypeMapItem( 1003,typeof(AuthResp)),
            new MessageTypeMapItem( 1004,typeof(HeartBeatReq)),
            new MessageTypeMapItem( 1005,typeof(HeartBeatResp))
  
        };
        IEnumerable<MessageTypeMapItem> IMessageTypeCodeService.Items
        {
            get { return list; }
        }
    }
}
