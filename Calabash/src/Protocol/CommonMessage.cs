/*
 * Common message base: Message plus ICommonMessage, adding no members.
 */
namespace Calabash.Protocol
{
    public class CommonMessage : Message, ICommonMessage
    {
    }
}
