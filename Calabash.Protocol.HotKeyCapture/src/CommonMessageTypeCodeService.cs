/*
 * Maps the message codes 5001 to 5003 to the hotkey setting request, setting response and
 * key-pressed response types.
 */
using System.Collections.Generic;

namespace Calabash.Protocol.HotKeyCapture
{
    class CommonMessageTypeCodeService : IMessageTypeCodeService
    {
        /// <summary>
        /// This is an explicit interface implementation, so Items can only be read through an
        /// IMessageTypeCodeService reference.
        /// </summary>
        IEnumerable<MessageTypeMapItem> IMessageTypeCodeService.Items
        {
            get { return list; }
        }

        /// <summary>
        /// Static, so every instance hands out the same shared list.
        /// </summary>
        private static List<MessageTypeMapItem> list = new List<MessageTypeMapItem>()
        {

            new MessageTypeMapItem(5001,typeof(HotkeySettingReq)),
            new MessageTypeMapItem(5002,typeof(HotkeySettingResp)),
            new MessageTypeMapItem(5003,typeof(HotKeyPressedResp)),
            
        };
    }
}
