/*
 * Supplies the table that pairs each numeric message type code with its message class, exposed
 * through IMessageTypeCodeService.Items.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using Calabash.Protocol;

namespace ViewMiddleware.DTO
{
    class PeldaTorMessageTypeMap : IMessageTypeCodeService
    {
        /// <summary>
        /// The list is static, so every instance shares one table. Codes run from 6001 to 6015,
        /// 6004 is not used, and each code maps to exactly one class. Both sides of a connection
        /// must agree on these numbers.
        /// </summary>
        private static List<MessageTypeMapItem> list = new List<MessageTypeMapItem>(){
            new MessageTypeMapItem(6001, typeof(RegisterReq)) ,
            new MessageTypeMapItem(6002, typeof(RegisterResp)) ,
            new MessageTypeMapItem(6003, typeof(CommandReq)) ,
            new MessageTypeMapItem(6005, typeof(AddSubscriberResp)) ,
            new MessageTypeMapItem(6006, typeof(DeleteSubscriberResp)) ,
            new MessageTypeMapItem(6007, typeof(CommandResp)) ,
            new MessageTypeMapItem(6008, typeof(ChangeMoviePathReq)) ,
            new MessageTypeMapItem(6009, typeof(ChangeMoviePathResp)) ,
new MessageTypeMapItem(6010, typeof(PeldaTorHeartBeatReq)) ,
            new MessageTypeMapItem(6011, typeof(PeldaTorHeartBeatResp)) ,
new MessageTypeMapItem(6012, typeof(RegistStaticFileServiceReq)) ,
            new MessageTypeMapItem(6013, typeof(RegistStaticFileServiceResp)) ,
new MessageTypeMapItem(6014, typeof(UnRegistStaticFileServiceReq)) ,
            new MessageTypeMapItem(6015, typeof(UnRegistStaticFileServiceResp)) ,


                };

        /// <summary>
        /// Returns the shared list itself rather than a copy.
        /// </summary>
        IEnumerable<MessageTypeMapItem> IMessageTypeCodeService.Items
        {
            get
            {
                return list;
            }
        }
    }
}
