/*
 * Maps the numeric type codes 4001 through 4010 to this protocol's message classes and exposes
 * them through IMessageTypeCodeService.Items. Requests and responses take alternating codes, but
 * SendDanmuReq and ChangeBlockPositionReq have no response type listed.
 */
using System.Collections.Generic;

namespace Calabash.Protocol.GameCapture
{
    class GameCaptureMessageTypeCodeService: IMessageTypeCodeService
    {
        /// <summary>
        /// This explicit implementation returns the shared static list itself, so every instance of
        /// the service exposes the same collection.
        /// </summary>
        IEnumerable<MessageTypeMapItem> IMessageTypeCodeService.Items => list;

        private static List<MessageTypeMapItem> list = new List<MessageTypeMapItem>() {
            new MessageTypeMapItem (4001, typeof (QueryNewReq)),
            new MessageTypeMapItem (4002, typeof (QueryNewResp)),
            new MessageTypeMapItem (4003, typeof (QueryConfigReq)),
            new MessageTypeMapItem (4004, typeof (QueryConfigResp)),
            new MessageTypeMapItem (4005, typeof (UpdateBlockReq)),
            new MessageTypeMapItem (4006, typeof (UpdateBlockResp)),
            new MessageTypeMapItem (4007, typeof (SendDanmuReq)),
            new MessageTypeMapItem (4008, typeof (DeleteBlockReq)),
            new MessageTypeMapItem (4009, typeof (DeleteBlockResp)),
            new MessageTypeMapItem (4010, typeof (ChangeBlockPositionReq)),
        };
    }
}
