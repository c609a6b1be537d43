/*
 * Pairs an integer wire type code with a message Type. MessageTypeHelper indexes these pairs in
 * both directions.
 */
using System;

namespace Calabash.Protocol
{
    public class MessageTypeMapItem
    {
        public MessageTypeMapItem(int code, Type type)
        {
            messageTypeCode = code;
            messageType = type;
        }
        public int messageTypeCode;
        public Type messageType;
    }
}
